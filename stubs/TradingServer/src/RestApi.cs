// Stand-in for the broker's trading API server and its Lightstreamer push server: the REST side.
// JSON as the client reads and writes it: PascalCase names, enums as integers, ISO 8601 dates. Single items come in
// ApiResponseDto wrappers ({Relation, Content, SequenceNumber {Era, Number}, Links}), streamed lists as arrays of
// wrappers; 401 is a list of ApiErrorDto, 400 is {Message, ModelState}, 404 means absent. Bookings answer {RequestId}
// at once and the result follows on the stream. Paths are matched from the first known resource name on, so a base
// URI with a path of its own and the client's "//Errors" both work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace TradingServer
{
    internal class LoginRequest
    {
        public int? AccountOperatorId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    internal class TradeRequest
    {
        public int MarketId { get; set; }
        public int CurrencyId { get; set; }
        public decimal Quantity { get; set; }
        public long PriceId { get; set; }
        public decimal BookingBid { get; set; }
        public decimal BookingOffer { get; set; }
        public decimal? StopDistance { get; set; }
        public decimal? LimitDistance { get; set; }
        public decimal? TrailingStep { get; set; }
        public bool ForceOpen { get; set; }
        public bool IsGuaranteedStop { get; set; }
    }

    internal class PriceDistance
    {
        public decimal Distance { get; set; }
        public DistanceType DistanceType { get; set; }
    }

    internal class MarketOrderRequest
    {
        public int MarketId { get; set; }
        public int CurrencyId { get; set; }
        public decimal Lots { get; set; }
        public PriceDistance StopDistance { get; set; }
        public PriceDistance LimitDistance { get; set; }
        public decimal? TrailingStep { get; set; }
    }

    internal class OrderRequest
    {
        public int MarketId { get; set; }
        public int CurrencyId { get; set; }
        public decimal Quantity { get; set; }
        public decimal Level { get; set; }
        public decimal? ContingentStopDistance { get; set; }
        public decimal? ContingentLimitDistance { get; set; }
        public decimal? TrailingStep { get; set; }
        public bool ForceOpen { get; set; }
        public bool IsGuaranteedStop { get; set; }
        public bool ContingentIsGuaranteedStop { get; set; }
        public long PriceId { get; set; }
        public decimal BookingBid { get; set; }
        public decimal BookingOffer { get; set; }
        public DateTime? ExpiryDateTime { get; set; }
    }

    /// <summary>The edited fields of an order (the client sends only those whose setters ran).</summary>
    internal class OrderEdit
    {
        public decimal? Quantity { get; set; }
        public decimal? Level { get; set; }
        public decimal? ContingentStopDistance { get; set; }
        public decimal? ContingentLimitDistance { get; set; }
        public decimal? TrailingStep { get; set; }
        public bool? IsGuaranteed { get; set; }
        public bool? ContingentIsGuaranteedStop { get; set; }
        public DateTime? ExpiryDateTime { get; set; }
        public HashSet<string> Sent { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public bool Has(string name) => Sent.Contains(name);
    }

    /// <summary>The market price sent in X-API-DeleteMetadata when a trade is closed.</summary>
    internal class PriceMeta
    {
        public long Id { get; set; }
        public decimal Bid { get; set; }
        public decimal Ask { get; set; }
    }

    internal static class Json
    {
        public static readonly JsonSerializerOptions Write = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private static readonly JsonSerializerOptions ReadOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        public static async Task Send(HttpContext ctx, int status, object value)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            await ctx.Response.WriteAsync(JsonSerializer.Serialize(value, Write));
        }

        public static async Task<string> Body(HttpContext ctx)
        {
            Stream body = ctx.Request.Body;
            if (ctx.Request.Headers.ContentEncoding.ToString().Contains("gzip", StringComparison.OrdinalIgnoreCase))
                body = new GZipStream(body, CompressionMode.Decompress);
            using (var reader = new StreamReader(body))
                return await reader.ReadToEndAsync();
        }

        public static T Parse<T>(string text) where T : class =>
            string.IsNullOrWhiteSpace(text) ? null : JsonSerializer.Deserialize<T>(text, ReadOptions);

        /// <summary>The body as T; null if it is empty or not JSON of that shape.</summary>
        public static async Task<T> Read<T>(HttpContext ctx) where T : class
        {
            try
            {
                return Parse<T>(await Body(ctx));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    /// <summary>The JSON shapes of the client's DTOs.</summary>
    internal static class Shapes
    {
        public static object Id(long id) => new { SurrogateId = id };

        public static object Currency(Currency c) => new { c.Id, c.IsoCode, c.Symbol };

        public static object PriceState(Market m) => new
        {
            Indicative = !m.IsTrading, Fast = false, Wide = false, Stale = false, Misconfigured = false, Unavailable = false
        };

        public static object Market(Market m) => new
        {
            m.Id, m.Name, m.MarketType, m.LifecycleType, m.UnderlyingType, m.CurrencyId, m.DecimalPlaces, m.MaxStake, m.MinStake,
            OurSizeLong = m.MaxStake, OurSizeShort = m.MaxStake, OurSizeLongFast = m.MaxStake, OurSizeShortFast = m.MaxStake,
            m.BetPer, m.TradeViaApi, m.MarketStatus, m.AllowSimpleOrders, m.AllowContingentOrders, m.AllowTrailingOrders, m.AllowGuaranteedOrders,
            m.BasisOfExpiry, m.BasisOfLastTrading, RolloverDate = (DateTime?)null, LastTradingDate = m.ExpiryDate, m.IsTwentyFourHours,
            m.MarketOpenTime, m.MarketCloseTime, m.GuaranteedCharge, m.GuaranteedChargeType, m.GuaranteedMinDistance, m.GuaranteedMinDistanceType,
            m.ExchangeId, m.MinMarginRequirement, m.SettlementType, UnderlyingBreaks = new object[0],
            Price = new
            {
                Id = m.PriceId, MarketId = m.Id, m.Bid, m.Ask, m.High, m.Low, m.ChangeOnDay, m.ChangeOnDayPercentage,
                State = PriceState(m), SpreadAdjustment = 0m
            },
            m.ExpiryDate
        };

        public static object MarketSummary(Market m) => new
        {
            m.Id, m.Name, m.DecimalPlaces, m.BetPer, m.TradeViaApi, m.MarketStatus, m.ExchangeId, m.MarketType, m.SettlementType,
            Price = new { Id = m.PriceId, m.Bid, m.Ask, m.ChangeOnDay, m.ChangeOnDayPercentage, State = PriceState(m) }
        };

        public static object MarketListId(MarketList l) => l == null ? null : new { l.Type, l.Id };

        public static object MarketList(State s, MarketList l) => new
        {
            Id = MarketListId(l), l.Name, l.IsDefault,
            ParentId = MarketListId(s.Lists.FirstOrDefault(p => p.Id == l.ParentId)),
            Children = s.Lists.Where(c => c.ParentId == l.Id).Select(c => MarketList(s, c)).ToList()
        };

        public static object Trade(State s, Trade t) => new
        {
            InstructionIdentifier = Id(t.Id), AccountId = t.TradingAccount.Account.Id, TradingAccountId = t.TradingAccount.Id,
            MarketId = t.Market.Id, MarketName = t.Market.Name, t.Quantity, t.BookingTime, t.CurrentPrice, t.OpenPnl, t.CurrencyId,
            t.MarginRequirement, t.BookingPrice, HasLinkedOrders = s.HasLinkedOrders(t), t.Reference, t.Status
        };

        public static object Order(Order o) => new
        {
            InstructionIdentifier = Id(o.Id), AccountId = o.TradingAccount.Account.Id, TradingAccountId = o.TradingAccount.Id,
            MarketId = o.Market.Id, MarketName = o.Market.Name, o.OrderType, o.Quantity, TriggerPrice = o.Level, o.Status,
            LinkedTradeInstructionIdentifier = o.LinkedTradeId.HasValue ? Id(o.LinkedTradeId.Value) : null, o.CurrencyId, o.Level,
            o.ContingentStopDistance, o.ContingentLimitDistance, o.TrailingStep, o.TriggeringTime, o.IsGuaranteed, o.ContingentIsGuaranteedStop,
            o.Reference, o.ExpiryDateTime
        };

        public static object OpenedOrder(Order o) => new
        {
            InstructionIdentifier = Id(o.Id), o.OrderType, o.Quantity, TriggerPrice = o.Level, o.Status,
            LinkedTradeInstructionIdentifier = o.LinkedTradeId.HasValue ? Id(o.LinkedTradeId.Value) : null, o.CurrencyId, o.Level,
            o.ContingentStopDistance, o.ContingentLimitDistance, o.TrailingStep, o.TriggeringTime, o.IsGuaranteed, o.ContingentIsGuaranteedStop,
            o.Reference, o.ExpiryDateTime, o.Distance
        };

        public static object ClosedTrade(ClosedTrade c) => new
        {
            InstructionIdentifier = Id(c.Id), c.ClosedQuantity, c.OriginalQuantity, c.RemainingQuantity, c.Pnl, c.TradePrice, c.Reference
        };
    }

    internal class RestApi
    {
        private static readonly string[] Resources =
            { "authentication", "account", "accounthistory", "financialprofile", "errors", "markets", "marketlists", "marketorders", "trades", "orders", "lightstreamer" };

        private readonly State _s;

        public RestApi(State state)
        {
            _s = state;
        }

        private object Wrap(string relation, object content, long seq) =>
            new { Relation = relation, Content = content, SequenceNumber = new { Era = _s.Era, Number = seq }, Links = (object)null };

        private static Task Unauthorized(HttpContext ctx, string message) =>
            Json.Send(ctx, 401, new[] { new { Code = 401, Message = message, Link = (object)null } });

        private static Task BadRequest(HttpContext ctx, string property, string error) =>
            Json.Send(ctx, 400, new { Message = "The request is invalid.", ModelState = new Dictionary<string, string[]> { { property, new[] { error } } } });

        private static Task NotFound(HttpContext ctx, string what) => Json.Send(ctx, 404, new { Message = what + " was not found." });

        public async Task Handle(HttpContext ctx)
        {
            var segments = (ctx.Request.Path.Value ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
            var start = Array.FindIndex(segments, x => Resources.Contains(x.ToLowerInvariant()));
            if (start < 0)
            {
                await NotFound(ctx, "The resource");
                return;
            }
            var p = segments.Skip(start).Select(x => x.ToLowerInvariant()).ToArray();
            var verb = ctx.Request.Method;

            if (p[0] == "lightstreamer")
            {
                await _s.Streams.Handle(ctx, p);
                return;
            }
            if (p[0] == "errors")
            {
                await Errors(ctx, verb);
                return;
            }
            if (p[0] == "authentication" && verb == "POST")
            {
                await Login(ctx);
                return;
            }

            var login = Authorize(ctx);
            if (login == null)
            {
                await Unauthorized(ctx, "The session token is missing, invalid or expired.");
                return;
            }
            var user = login.User;
            if (p[0] == "authentication" && verb == "DELETE")
            {
                _s.Logins.TryRemove(login.Token, out _);
                ctx.Response.StatusCode = 200;
                return;
            }
            if (p[0] == "account" && verb == "GET")
            {
                lock (_s.Sync)
                {
                    var a = user.Account;
                    if (p.Length == 1)
                    {
                        var account = new
                        {
                            a.Id, a.Name, TradingAccounts = a.TradingAccounts.Select(TradingAccount).ToList(), a.UtcOffsetMinutes, a.PreferredLanguageCode, a.CurrencyId
                        };
                        ctx.Items["result"] = Wrap("Account", account, _s.CurrentSeq);
                    }
                    else if (p.Length == 2 && p[1] == "resources")
                    {
                        ctx.Items["result"] = Wrap("AccountResources", _s.ResourcesOf(a), a.ResourcesSeq);
                    }
                }
                if (ctx.Items.ContainsKey("result"))
                    await Json.Send(ctx, 200, ctx.Items["result"]);
                else
                    await NotFound(ctx, "The resource");
                return;
            }
            if (p[0] == "accounthistory" && verb == "GET")
            {
                await Json.Send(ctx, 200, History(ctx, user.Account));
                return;
            }

            // Everything else is reached through a trading account, named in the headers.
            if (!int.TryParse(ctx.Request.Headers["X-API-TradingAccountId"].ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var taId))
            {
                await BadRequest(ctx, "X-API-TradingAccountId", "A trading account id header is required.");
                return;
            }
            var ta = user.Account.TradingAccounts.FirstOrDefault(x => x.Id == taId);
            if (ta == null)
            {
                ctx.Response.StatusCode = 403;
                await ctx.Response.WriteAsync("Trading account " + taId + " does not belong to this user.");
                return;
            }
            var productType = ctx.Request.Headers["X-API-ProductType"].ToString();
            if (productType.Length > 0 && !string.Equals(productType, ta.AccountType.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                await BadRequest(ctx, "X-API-ProductType", "The product type " + productType + " is not that of trading account " + taId + ".");
                return;
            }

            switch (p[0])
            {
                case "financialprofile" when verb == "GET" && p.Length == 2 && (p[1] == "spreads" || p[1] == "margins"):
                    var set = _s.Profiles.TryGetValue(ta.AccountType, out var s) ? s : new ProfileSet();
                    await Json.Send(ctx, 200, p[1] == "spreads" ? set.Spreads : set.Margins);
                    return;
                case "markets":
                    await Markets(ctx, verb, p, ta);
                    return;
                case "marketlists" when verb == "GET":
                    await MarketLists(ctx, p, ta);
                    return;
                case "marketorders" when verb == "POST" && p.Length == 1:
                    var marketOrder = await Json.Read<MarketOrderRequest>(ctx);
                    if (marketOrder == null)
                        await BadRequest(ctx, "request", "A market order booking request is required.");
                    else
                        await Acknowledge(ctx, rid => _s.BookMarketOrder(user, ta, rid, marketOrder));
                    return;
                case "trades":
                    await Trades(ctx, verb, p, user, ta);
                    return;
                case "orders":
                    await Orders(ctx, verb, p, user, ta, null);
                    return;
            }
            await NotFound(ctx, "The resource");
        }

        private LoginSession Authorize(HttpContext ctx)
        {
            var header = ctx.Request.Headers.Authorization.ToString();
            if (!header.StartsWith("Broker ", StringComparison.OrdinalIgnoreCase))
                return null;
            return _s.Logins.TryGetValue(header.Substring(7).Trim(), out var login) ? login : null;
        }

        private object TradingAccount(TradingAccount ta) => new
        {
            ta.Id, AccountId = ta.Account.Id, ta.AccountType,
            Currencies = ta.CurrencyIds.Select(id => Shapes.Currency(_s.Config.Currencies.First(c => c.Id == id))).ToList(),
            OrderSettings = new { ta.AllowMultipleClosingOrders },
            LimitedRiskSettings = new { ta.LimitedRiskType, ta.GuaranteedOrderChargeMethod, ta.AutoOrdersEnabled, ta.FullOrderMargining }
        };

        private async Task Login(HttpContext ctx)
        {
            var request = await Json.Read<LoginRequest>(ctx);
            if (request == null || string.IsNullOrEmpty(request.Username))
            {
                await BadRequest(ctx, "Username", "A username and a password are required.");
                return;
            }
            var user = _s.Users.FirstOrDefault(u => string.Equals(u.Username, request.Username, StringComparison.OrdinalIgnoreCase)
                                                     && u.Password == request.Password
                                                     && (request.AccountOperatorId == null || request.AccountOperatorId == u.AccountOperatorId));
            if (user == null)
            {
                await Unauthorized(ctx, "The username or password is incorrect.");
                return;
            }

            var login = new LoginSession { Token = Guid.NewGuid().ToString("N"), User = user };
            _s.Logins[login.Token] = login;
            var host = ctx.Request.Host;
            var port = host.Port ?? (ctx.Request.IsHttps ? 443 : 80);
            var content = new
            {
                Authentication = new
                {
                    user.AgentId, ClientAccountId = user.AccountId, user.AccountOperatorId, login.Token,
                    LightstreamerConfiguration = new
                    {
                        Host = host.Host, Port = port, HttpsPort = port, _s.Config.AdapterSet, IsHttps = ctx.Request.IsHttps, user.Username
                    },
                    SsoToken = (string)null
                },
                Configuration = new
                {
                    _s.Config.ForceMarketBaseCurrencyForCfds,
                    Currencies = _s.Config.Currencies.ToDictionary(c => c.Id.ToString(CultureInfo.InvariantCulture), Shapes.Currency),
                    _s.Config.ChartsAvailable,
                    _s.Config.AvailableLanguageCodes
                },
                AccountRestrictions = new { user.CanTrade, user.CanPlaceOrder }
            };
            await Json.Send(ctx, 200, Wrap("Authentication", content, _s.CurrentSeq));
        }

        private async Task Errors(HttpContext ctx, string verb)
        {
            if (verb == "GET")
            {
                lock (_s.Sync)
                    ctx.Items["result"] = _s.ErrorReports.ToList();
                await Json.Send(ctx, 200, ctx.Items["result"]);
                return;
            }
            if (verb != "POST")
            {
                await NotFound(ctx, "The resource");
                return;
            }
            var reports = await Json.Read<List<ErrorReport>>(ctx);
            if (reports == null)
            {
                await BadRequest(ctx, "errors", "A list of error reports is required.");
                return;
            }
            var username = Authorize(ctx)?.User.Username;
            lock (_s.Sync)
            {
                foreach (var report in reports)
                {
                    report.Username = username;
                    _s.ErrorReports.Add(report);
                }
            }
            await Json.Send(ctx, 200, reports.Count + " error report(s) received");
        }

        private List<HistoryItem> History(HttpContext ctx, Account account)
        {
            DateTime? Date(string name)
            {
                var text = ctx.Request.Query[name].ToString();
                return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d : (DateTime?)null;
            }
            var from = Date("from");
            var to = Date("to");
            var limit = int.TryParse(ctx.Request.Query["limit"].ToString(), out var l) ? l : int.MaxValue;
            lock (_s.Sync)
                return account.Ledger.Where(h => (from == null || h.Date >= from) && (to == null || h.Date <= to))
                    .OrderByDescending(h => h.Date).Take(limit).ToList();
        }

        private async Task Markets(HttpContext ctx, string verb, string[] p, TradingAccount ta)
        {
            object result = null;
            lock (_s.Sync)
            {
                if (verb == "GET" && p.Length == 1)
                {
                    var name = ctx.Request.Query["name"].ToString();
                    var found = _s.Markets.Values.Where(m => m.MarketType == ta.AccountType && m.Name.Contains(name, StringComparison.OrdinalIgnoreCase))
                        .OrderBy(m => m.Name).Select(m => new { m.Id, m.Name }).ToList();
                    result = Wrap("MarketSearchResults", found, _s.CurrentSeq);
                }
                else if (p.Length >= 2 && int.TryParse(p[1], out var id) && _s.Market(id) is Market m)
                {
                    if (verb == "GET" && p.Length == 2)
                        result = Wrap("Market", Shapes.Market(m), m.Seq);
                    else if (verb == "POST" && p.Length == 3 && p[2] == "chart")
                        result = string.Format(CultureInfo.InvariantCulture, "{0}://{1}/Charts/{2}?name={3}&decimalPlaces={4}&bid={5}&ask={6}&priceId={7}",
                            ctx.Request.Scheme, ctx.Request.Host, m.Id, Uri.EscapeDataString(m.Name), m.DecimalPlaces, m.Bid, m.Ask, m.PriceId);
                }
            }
            if (result == null)
                await NotFound(ctx, "The market");
            else
                await Json.Send(ctx, 200, result);
        }

        private async Task MarketLists(HttpContext ctx, string[] p, TradingAccount ta)
        {
            object result = null;
            lock (_s.Sync)
            {
                bool Visible(MarketList l) => l.ProductType == ta.AccountType && (l.AccountId == null || l.AccountId == ta.Account.Id);
                if (p.Length == 1)
                {
                    result = _s.Lists.Where(l => l.ParentId == null && Visible(l))
                        .Select(l => Wrap("MarketList", Shapes.MarketList(_s, l), _s.CurrentSeq)).ToList();
                }
                else if (p.Length == 3 && p[2] == "markets" && int.TryParse(p[1], out var id) && _s.Lists.FirstOrDefault(l => l.Id == id) is MarketList list && Visible(list))
                {
                    result = _s.ListMarketIds(list).Select(_s.Market).Where(m => m != null)
                        .Select(m => Wrap("MarketSummary", Shapes.MarketSummary(m), m.Seq)).ToList();
                }
            }
            if (result == null)
                await NotFound(ctx, "The market list");
            else
                await Json.Send(ctx, 200, result);
        }

        /// <summary>Answers {RequestId} now; the booking is carried out a moment later and its result goes out on the stream.</summary>
        private async Task Acknowledge(HttpContext ctx, Action<Guid> book)
        {
            var requestId = Guid.NewGuid();
            await Json.Send(ctx, 200, Wrap("BookingRequestAcknowledgement", new { RequestId = requestId }, _s.CurrentSeq));
            _ = Task.Run(async () =>
            {
                await Task.Delay(100);
                try
                {
                    lock (_s.Sync)
                        book(requestId);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Booking " + requestId + " failed: " + e);
                }
            });
        }

        private async Task Trades(HttpContext ctx, string verb, string[] p, User user, TradingAccount ta)
        {
            if (p.Length == 1 && verb == "POST")
            {
                var request = await Json.Read<TradeRequest>(ctx);
                if (request == null)
                    await BadRequest(ctx, "request", "A trade booking request is required.");
                else
                    await Acknowledge(ctx, rid => _s.BookTrade(user, ta, rid, request));
                return;
            }
            if (p.Length == 1 && verb == "GET")
            {
                object list;
                lock (_s.Sync)
                    list = _s.OpenTrades(ta.Id).Select(t => Wrap("Trade", Shapes.Trade(_s, t), t.Seq)).ToList();
                await Json.Send(ctx, 200, list);
                return;
            }

            Trade trade = null;
            lock (_s.Sync)
                if (p.Length > 1 && long.TryParse(p[1], out var id) && _s.Trades.TryGetValue(id, out var t) && t.TradingAccount == ta)
                    trade = t;
            if (trade == null)
            {
                await NotFound(ctx, "The trade");
                return;
            }
            if (p.Length > 2 && p[2] == "orders")
            {
                await Orders(ctx, verb, p.Skip(2).ToArray(), user, ta, trade);
                return;
            }
            if (p.Length == 2 && verb == "GET")
            {
                object result = null;
                lock (_s.Sync)
                    if (trade.Status == TradeStatus.Open)
                        result = Wrap("Trade", Shapes.Trade(_s, trade), trade.Seq);
                if (result == null)
                    await NotFound(ctx, "The trade");
                else
                    await Json.Send(ctx, 200, result);
                return;
            }
            if (p.Length == 2 && verb == "DELETE")
            {
                PriceMeta price = null;
                try
                {
                    price = Json.Parse<PriceMeta>(ctx.Request.Headers["X-API-DeleteMetadata"].ToString());
                }
                catch (JsonException)
                {
                }
                await Acknowledge(ctx, rid => _s.CloseTrade(user, trade, rid, price));
                return;
            }
            await NotFound(ctx, "The resource");
        }

        /// <summary>Orders (trade null) or Trades/{id}/Orders (p starts at "orders").</summary>
        private async Task Orders(HttpContext ctx, string verb, string[] p, User user, TradingAccount ta, Trade trade)
        {
            if (p.Length == 1 && verb == "POST")
            {
                var request = await Json.Read<OrderRequest>(ctx);
                if (request == null)
                    await BadRequest(ctx, "request", "An order booking request is required.");
                else
                    await Acknowledge(ctx, rid => _s.BookOrder(user, ta, rid, request, trade));
                return;
            }
            if (p.Length == 1 && verb == "GET")
            {
                object list;
                lock (_s.Sync)
                    list = _s.ActiveOrders(o => o.TradingAccount == ta && o.LinkedTradeId == trade?.Id)
                        .Select(o => Wrap("Order", Shapes.Order(o), o.Seq)).ToList();
                await Json.Send(ctx, 200, list);
                return;
            }

            Order order = null;
            lock (_s.Sync)
                if (p.Length > 1 && long.TryParse(p[1], out var id) && _s.Orders.TryGetValue(id, out var o) && o.TradingAccount == ta
                    && (trade == null || o.LinkedTradeId == trade.Id))
                    order = o;
            if (order == null || p.Length != 2)
            {
                await NotFound(ctx, "The order");
                return;
            }
            switch (verb)
            {
                case "GET":
                    object result = null;
                    lock (_s.Sync)
                        if (order.Status == OrderStatus.Active)
                            result = Wrap("Order", Shapes.Order(order), order.Seq);
                    if (result == null)
                        await NotFound(ctx, "The order");
                    else
                        await Json.Send(ctx, 200, result);
                    return;
                case "PUT":
                    OrderEdit edit;
                    try
                    {
                        var text = await Json.Body(ctx);
                        edit = Json.Parse<OrderEdit>(text);
                        if (edit != null)
                            using (var doc = JsonDocument.Parse(text))
                                foreach (var property in doc.RootElement.EnumerateObject())
                                    edit.Sent.Add(property.Name);
                    }
                    catch (JsonException)
                    {
                        edit = null;
                    }
                    if (edit == null)
                        await BadRequest(ctx, "request", "The edited order fields are required.");
                    else
                        await Acknowledge(ctx, rid => _s.EditOrder(user, order, rid, edit));
                    return;
                case "DELETE":
                    await Acknowledge(ctx, rid => _s.CancelOrder(user, order, rid));
                    return;
            }
            await NotFound(ctx, "The resource");
        }
    }
}
