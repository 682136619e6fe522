// Stand-in for the broker's trading API server and its Lightstreamer push server: the push (stream) side.
//
// Stream protocol between stubs/Lightstreamer (client) and stubs/TradingServer (server), plain and our own, on the
// same HTTP port as the REST API (paths relative to the client's PushServerUrl, e.g. http://127.0.0.1:5080):
// 1. POST /lightstreamer/session {"AdapterSet","User","Password"}: User must be "{AccountOperatorId}#{USERNAME}" of a
//    logged-in REST session whose token is Password; else 401 {"Error":"User/password check failed"}. Accepted: 200,
//    application/x-ndjson, kept open; one JSON object per line, flushed:
//      {"Type":"session","Session":"<id>"}   first line
//      {"Type":"update","Table":n,"Pos":p,"Item":"<item>","Values":[string|null,...]}   values in schema order, Pos 1-based
//      {"Type":"eos","Table":n,"Pos":p,"Item":"<item>"}   end of snapshot (never sent: every table is snapshot=false)
//      {"Type":"probe"}   every 5 s
//      {"Type":"end","Cause":n}   the server ends the session (destroy: 0, drop: 41), then closes the response
// 2. POST /lightstreamer/control {"Session","Op":"add","Table","Mode":"MERGE"|"COMMAND","Group","Schema","DataAdapter","Snapshot"}:
//    Group is one list group ("PAPI.V1.MSs#<id>" -> the list's items "PAPI.V1.MS#<marketId>") or space-separated item
//    names; Schema is field names separated by single spaces. 200 {"Ok":true} or 400 {"Error":"..."}.
// 3. {"Session","Op":"delete","Table"}: 200 {"Ok":true}; unknown table 400.
// 4. {"Session","Op":"destroy"}: writes {"Type":"end","Cause":0} and closes.
// 5. POST /lightstreamer/drop?user=<user> (no user: all): ends the matching sessions with {"Type":"end","Cause":41}.
// Values: invariant numbers, "true"/"false", enums as integers, dates ISO 8601 round-trip, TimeSpan "c", Guid "N",
// null for absent. Every schema starts with key, command (ADD/UPDATE), se (sequence era), sn (sequence number) and
// upt ("Update"/"Delete"); removals are sent as updates whose upt is "Delete", with the full item. The structure table
// of a MERGE group G is the group "SRU"+G (adapter "Structure", schema "key"); an update on it (Item "SRU"+G) tells the
// client that G's item set changed.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace TradingServer
{
    internal class StreamTable
    {
        public string Mode { get; set; }
        public string[] Items { get; set; }
        public string[] Schema { get; set; }
    }

    internal class StreamSession
    {
        public string Id { get; } = Guid.NewGuid().ToString("N");
        public string User { get; set; }
        public Channel<string> Lines { get; } = Channel.CreateUnbounded<string>(new UnboundedChannelOptions { SingleReader = true });
        public Dictionary<int, StreamTable> Tables { get; } = new Dictionary<int, StreamTable>();

        public void End(int cause)
        {
            Lines.Writer.TryWrite(Streams.Line(new { Type = "end", Cause = cause }));
            Lines.Writer.TryComplete();
        }
    }

    internal class Streams
    {
        private class SessionRequest
        {
            public string AdapterSet { get; set; }
            public string User { get; set; }
            public string Password { get; set; }
        }

        private class ControlRequest
        {
            public string Session { get; set; }
            public string Op { get; set; }
            public int Table { get; set; }
            public string Mode { get; set; }
            public string Group { get; set; }
            public string Schema { get; set; }
            public string DataAdapter { get; set; }
            public bool Snapshot { get; set; }
        }

        /// <summary>Group and item name prefixes and the data adapter serving each (the client's GroupType names).</summary>
        private static readonly Dictionary<string, string> Adapters = new Dictionary<string, string>
        {
            { "PAPI.V1.Ts", "PublicApiV1Trades" }, { "PAPI.V1.T", "PublicApiV1Trade" },
            { "PAPI.V1.Os", "PublicApiV1Orders" }, { "PAPI.V1.O", "PublicApiV1Order" }, { "PAPI.V1.OBT", "PublicApiV1OrdersByTrade" },
            { "PAPI.V1.ARs", "PublicApiV1AccountResources" },
            { "PAPI.V1.M", "PublicApiV1Market" }, { "PAPI.V1.MS", "PublicApiV1MarketSummary" }, { "PAPI.V1.MSs", "PublicApiV1MarketSummarys" },
            { "PAPI.V1.MOBRs", "PublicApiV1MarketOrderBookingResponses" }, { "PAPI.V1.TBRs", "PublicApiV1TradeBookingResponses" },
            { "PAPI.V1.OBRs", "PublicApiV1OrderBookingResponses" }, { "PAPI.V1.OERs", "PublicApiV1OrderEditingResponses" },
            { "PAPI.V1.OCRs", "PublicApiV1OrderCancellingResponses" }
        };

        private readonly State _state;
        private readonly ConcurrentDictionary<string, StreamSession> _sessions = new ConcurrentDictionary<string, StreamSession>();
        private long _responseKeys;

        public Streams(State state)
        {
            _state = state;
        }

        public static string Line(object value) => JsonSerializer.Serialize(value, Json.Write);

        public async Task Handle(HttpContext ctx, string[] path)
        {
            var op = path.Length > 1 ? path[1].ToLowerInvariant() : "";
            if (op == "session" && ctx.Request.Method == "POST")
                await OpenSession(ctx);
            else if (op == "control" && ctx.Request.Method == "POST")
                await Control(ctx);
            else if (op == "drop" && ctx.Request.Method == "POST")
                await Json.Send(ctx, 200, new { Dropped = Drop(ctx.Request.Query["user"].FirstOrDefault()) });
            else
                await Json.Send(ctx, 404, new { Error = "Unknown stream request" });
        }

        /// <summary>Ends the stream sessions of the user (all sessions if null) with cause 41; returns how many.</summary>
        public int Drop(string user)
        {
            var dropped = _sessions.Values.Where(s => user == null || string.Equals(s.User, user, StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (var session in dropped)
                session.End(41);
            return dropped.Count;
        }

        public void EndAll()
        {
            foreach (var session in _sessions.Values)
                session.End(0);
        }

        private async Task OpenSession(HttpContext ctx)
        {
            var request = await Json.Read<SessionRequest>(ctx);
            bool accepted = request != null && _state.Logins.TryGetValue(request.Password ?? "", out var login) && login.User.StreamUser == request.User;
            if (!accepted)
            {
                await Json.Send(ctx, 401, new { Error = "User/password check failed" });
                return;
            }

            var session = new StreamSession { User = request.User };
            _sessions[session.Id] = session;
            session.Lines.Writer.TryWrite(Line(new { Type = "session", Session = session.Id }));
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "application/x-ndjson";
            var reader = session.Lines.Reader;
            try
            {
                while (true)
                {
                    bool more;
                    using (var wait = CancellationTokenSource.CreateLinkedTokenSource(ctx.RequestAborted))
                    {
                        wait.CancelAfter(5000);
                        try
                        {
                            more = await reader.WaitToReadAsync(wait.Token);
                        }
                        catch (OperationCanceledException) when (!ctx.RequestAborted.IsCancellationRequested)
                        {
                            await ctx.Response.WriteAsync(Line(new { Type = "probe" }) + "\n");
                            await ctx.Response.Body.FlushAsync();
                            continue;
                        }
                    }
                    if (!more)
                        break;
                    while (reader.TryRead(out var line))
                        await ctx.Response.WriteAsync(line + "\n");
                    await ctx.Response.Body.FlushAsync();
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (IOException)
            {
            }
            finally
            {
                _sessions.TryRemove(session.Id, out _);
            }
        }

        private async Task Control(HttpContext ctx)
        {
            var request = await Json.Read<ControlRequest>(ctx);
            if (request == null || !_sessions.TryGetValue(request.Session ?? "", out var session))
            {
                await Json.Send(ctx, 400, new { Error = "Unknown session" });
                return;
            }

            string error = null;
            switch ((request.Op ?? "").ToLowerInvariant())
            {
                case "add":
                    var items = Resolve(request, out error);
                    if (items != null)
                        lock (session.Tables)
                            session.Tables[request.Table] = new StreamTable { Mode = request.Mode, Items = items, Schema = (request.Schema ?? "").Split(' ') };
                    break;
                case "delete":
                    lock (session.Tables)
                        if (!session.Tables.Remove(request.Table))
                            error = "Unknown table " + request.Table;
                    break;
                case "destroy":
                    session.End(0);
                    break;
                default:
                    error = "Unknown operation " + request.Op;
                    break;
            }
            if (error == null)
                await Json.Send(ctx, 200, new { Ok = true });
            else
                await Json.Send(ctx, 400, new { Error = error });
        }

        /// <summary>Checks the group against the data adapter named and turns it into the table's ordered item names.</summary>
        private string[] Resolve(ControlRequest request, out string error)
        {
            error = null;
            var tokens = (request.Group ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length == 0)
            {
                error = "No group or items";
                return null;
            }
            var first = tokens[0];
            var prefix = first.StartsWith("SRU", StringComparison.Ordinal) ? "SRU" : first.Split('#')[0];
            string adapter = prefix == "SRU" ? "Structure" : Adapters.TryGetValue(prefix, out var a) ? a : null;
            if (adapter == null || (prefix != "SRU" && !first.Contains('#')))
            {
                error = "Unknown group " + first;
                return null;
            }
            if (request.DataAdapter != null && request.DataAdapter != adapter)
            {
                error = "Data adapter " + request.DataAdapter + " does not serve " + first;
                return null;
            }
            if (tokens.Length == 1 && prefix == "PAPI.V1.MSs")
            {
                lock (_state.Sync)
                {
                    var list = int.TryParse(first.Substring(prefix.Length + 1), out var id) ? _state.Lists.FirstOrDefault(l => l.Id == id) : null;
                    if (list == null)
                    {
                        error = "Unknown group " + first;
                        return null;
                    }
                    return _state.ListMarketIds(list).Select(m => "PAPI.V1.MS#" + m).ToArray();
                }
            }
            return tokens;
        }

        /// <summary>Sends the fields to every table that has one of the items, in that table's schema order.</summary>
        private void Publish(IEnumerable<string> itemNames, Dictionary<string, string> fields)
        {
            var names = new HashSet<string>(itemNames);
            foreach (var session in _sessions.Values)
            {
                lock (session.Tables)
                {
                    foreach (var table in session.Tables)
                    {
                        for (int i = 0; i < table.Value.Items.Length; i++)
                        {
                            if (!names.Contains(table.Value.Items[i]))
                                continue;
                            var values = table.Value.Schema.Select(f => fields.TryGetValue(f, out var v) ? v : null).ToArray();
                            session.Lines.Writer.TryWrite(Line(new { Type = "update", Table = table.Key, Pos = i + 1, Item = table.Value.Items[i], Values = values }));
                        }
                    }
                }
            }
        }

        public static string S(object value)
        {
            switch (value)
            {
                case null: return null;
                case string s: return s;
                case bool b: return b ? "true" : "false";
                case Enum e: return Convert.ToInt32(e).ToString(CultureInfo.InvariantCulture);
                case DateTime d: return d.ToString("o", CultureInfo.InvariantCulture);
                case TimeSpan t: return t.ToString("c", CultureInfo.InvariantCulture);
                case Guid g: return g.ToString("N");
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        private Dictionary<string, string> Standard(long key, string command, long seq, bool deleted) => new Dictionary<string, string>
        {
            { "key", S(key) }, { "command", command }, { "se", S(_state.Era) }, { "sn", S(seq) }, { "upt", deleted ? "Delete" : "Update" }
        };

        public void PublishMarket(Market m)
        {
            var f = Standard(m.Id, "UPDATE", m.Seq, false);
            f["id"] = S(m.Id); f["n"] = m.Name; f["mt"] = S(m.MarketType); f["lt"] = S(m.LifecycleType); f["ut"] = S(m.UnderlyingType);
            f["cid"] = S(m.CurrencyId); f["dp"] = S(m.DecimalPlaces); f["mxs"] = S(m.MaxStake); f["mns"] = S(m.MinStake);
            f["osl"] = f["oss"] = f["oslf"] = f["ossf"] = S(m.MaxStake); f["bp"] = S(m.BetPer); f["tva"] = S(m.TradeViaApi); f["ms"] = S(m.MarketStatus);
            f["aso"] = S(m.AllowSimpleOrders); f["aco"] = S(m.AllowContingentOrders); f["ato"] = S(m.AllowTrailingOrders); f["ago"] = S(m.AllowGuaranteedOrders);
            f["boe"] = m.BasisOfExpiry; f["bolt"] = m.BasisOfLastTrading; f["rd"] = null; f["ltd"] = S(m.ExpiryDate); f["itfh"] = S(m.IsTwentyFourHours);
            f["mot"] = S(m.MarketOpenTime); f["mct"] = S(m.MarketCloseTime); f["gc"] = S(m.GuaranteedCharge); f["gct"] = S(m.GuaranteedChargeType);
            f["gmd"] = S(m.GuaranteedMinDistance); f["gmdt"] = S(m.GuaranteedMinDistanceType); f["eid"] = S(m.ExchangeId);
            f["mmr"] = S(m.MinMarginRequirement); f["st"] = S(m.SettlementType); f["ubs"] = "[]";
            f["p.id"] = S(m.PriceId); f["p.mid"] = S(m.Id); f["p.b"] = S(m.Bid); f["p.a"] = S(m.Ask); f["p.h"] = S(m.High); f["p.l"] = S(m.Low);
            f["p.cod"] = S(m.ChangeOnDay); f["p.codp"] = S(m.ChangeOnDayPercentage);
            f["p.s.i"] = S(!m.IsTrading); f["p.s.f"] = f["p.s.w"] = f["p.s.s"] = f["p.s.m"] = f["p.s.u"] = S(false);
            f["ed"] = S(m.ExpiryDate);
            Publish(new[] { "PAPI.V1.M#" + m.Id, "PAPI.V1.MS#" + m.Id }, f);
        }

        public void PublishTrade(Trade t, string command, bool deleted)
        {
            var f = Standard(t.Id, command, t.Seq, deleted);
            f["iid.sid"] = S(t.Id); f["aid"] = S(t.TradingAccount.Account.Id); f["taid"] = S(t.TradingAccount.Id); f["mid"] = S(t.Market.Id);
            f["mn"] = t.Market.Name; f["q"] = S(t.Quantity); f["bt"] = S(t.BookingTime); f["cp"] = S(t.CurrentPrice); f["op"] = S(t.OpenPnl);
            f["cid"] = S(t.CurrencyId); f["mr"] = S(t.MarginRequirement); f["bp"] = S(t.BookingPrice); f["hlo"] = S(_state.HasLinkedOrders(t));
            f["r"] = t.Reference; f["s"] = S(t.Status);
            Publish(new[] { "PAPI.V1.Ts#" + t.TradingAccount.Id, "PAPI.V1.T#" + t.Id }, f);
        }

        private static void OrderFields(Dictionary<string, string> f, string prefix, Order o)
        {
            f[prefix + "iid.sid"] = S(o.Id); f[prefix + "ot"] = S(o.OrderType); f[prefix + "q"] = S(o.Quantity); f[prefix + "tp"] = S(o.Level);
            f[prefix + "s"] = S(o.Status); f[prefix + "ltiid.sid"] = S(o.LinkedTradeId); f[prefix + "cid"] = S(o.CurrencyId); f[prefix + "l"] = S(o.Level);
            f[prefix + "csd"] = S(o.ContingentStopDistance); f[prefix + "cld"] = S(o.ContingentLimitDistance); f[prefix + "ts"] = S(o.TrailingStep);
            f[prefix + "tt"] = S(o.TriggeringTime); f[prefix + "ig"] = S(o.IsGuaranteed); f[prefix + "cigs"] = S(o.ContingentIsGuaranteedStop);
            f[prefix + "r"] = o.Reference; f[prefix + "edt"] = S(o.ExpiryDateTime);
        }

        public void PublishOrder(Order o, string command, bool deleted)
        {
            var f = Standard(o.Id, command, o.Seq, deleted);
            OrderFields(f, "", o);
            f["aid"] = S(o.TradingAccount.Account.Id); f["taid"] = S(o.TradingAccount.Id); f["mid"] = S(o.Market.Id); f["mn"] = o.Market.Name;
            var items = new List<string> { "PAPI.V1.O#" + o.Id };
            items.Add(o.LinkedTradeId.HasValue ? "PAPI.V1.OBT#" + o.LinkedTradeId : "PAPI.V1.Os#" + o.TradingAccount.Id);
            Publish(items, f);
        }

        public void PublishResources(Account account, Resources r)
        {
            var f = Standard(account.Id, "UPDATE", account.ResourcesSeq, false);
            f["caid"] = S(r.ClientAccountId); f["cb"] = S(r.CashBalance); f["op"] = S(r.OpenPnl); f["ne"] = S(r.NetEquity); f["mr"] = S(r.MarginRequirement);
            f["ab"] = S(r.AvailableBalance); f["ct"] = S(r.Credit); f["wd"] = S(r.WaivedDeposit); f["tp"] = S(r.TotalPosition);
            Publish(new[] { "PAPI.V1.ARs#" + account.Id }, f);
        }

        private Dictionary<string, string> Response(Guid requestId, int marketId, string marketName, int reason)
        {
            var f = Standard(Interlocked.Increment(ref _responseKeys), "ADD", _state.NextSeq(), false);
            f["rid"] = S(requestId); f["mid"] = S(marketId); f["mn"] = marketName; f["rr"] = S(reason);
            return f;
        }

        /// <summary>A trade or market-order booking response on the agent's response group (prefix "PAPI.V1.TBRs" or "PAPI.V1.MOBRs").</summary>
        public void PublishTradeResponse(string group, User user, Guid requestId, int marketId, string marketName, int reason, TradeOutcome outcome)
        {
            var f = Response(requestId, marketId, marketName, reason);
            var t = outcome?.Opened;
            if (t != null)
            {
                f["ot.iid.sid"] = S(t.Id); f["ot.q"] = S(t.Quantity); f["ot.noq"] = S(t.Quantity); f["ot.cid"] = S(t.CurrencyId);
                f["ot.tp"] = S(t.BookingPrice); f["ot.rp"] = S(outcome.RequestedPrice); f["ot.r"] = t.Reference; f["ot.me"] = S(t.Market.ExpiryDate);
            }
            f["oos"] = JsonSerializer.Serialize((outcome?.OpenedOrders ?? new List<Order>()).Select(Shapes.OpenedOrder), Json.Write);
            f["cts"] = JsonSerializer.Serialize((outcome?.Closed ?? new List<ClosedTrade>()).Select(Shapes.ClosedTrade), Json.Write);
            Publish(new[] { group + "#" + user.AgentId }, f);
        }

        /// <summary>An order booking, editing or cancelling response ("oo", "eo", "co" field prefixes).</summary>
        public void PublishOrderResponse(string group, string prefix, User user, Guid requestId, int marketId, string marketName, int reason, Order order)
        {
            var f = Response(requestId, marketId, marketName, reason);
            if (order != null)
            {
                OrderFields(f, prefix + ".", order);
                f[prefix + ".d"] = S(order.Distance);
            }
            Publish(new[] { group + "#" + user.AgentId }, f);
        }
    }
}
