// Stand-in for the broker's trading API server and its Lightstreamer push server: the state held in memory.
// Seeded from the plain data files in Data/ (users with passwords, accounts with their trading accounts and
// history, markets with starting prices, market lists, financial profiles), then changed by the price timer and by
// bookings. Every change is pushed through Streams (Stream.cs). All access goes under State.Sync.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace TradingServer
{
    internal class Currency
    {
        public int Id { get; set; }
        public string IsoCode { get; set; }
        public string Symbol { get; set; }
    }

    internal class ServerConfig
    {
        public string AdapterSet { get; set; } = "PAPI";
        public bool ForceMarketBaseCurrencyForCfds { get; set; }
        public bool ChartsAvailable { get; set; }
        public List<string> AvailableLanguageCodes { get; set; } = new List<string>();
        public List<Currency> Currencies { get; set; } = new List<Currency>();
        public int PriceIntervalMilliseconds { get; set; } = 1000;
    }

    internal class User
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public int AccountOperatorId { get; set; }
        public int AgentId { get; set; }
        public int AccountId { get; set; }
        public bool CanTrade { get; set; } = true;
        public bool CanPlaceOrder { get; set; } = true;
        [JsonIgnore] public Account Account { get; set; }

        /// <summary>The stream user name the client builds: "{AccountOperatorId}#{USERNAME}".</summary>
        public string StreamUser => AccountOperatorId + "#" + Username.ToUpperInvariant();
    }

    internal class TradingAccount
    {
        public int Id { get; set; }
        public ProductType AccountType { get; set; }
        public List<int> CurrencyIds { get; set; } = new List<int>();
        public bool AllowMultipleClosingOrders { get; set; }
        public LimitedRiskType LimitedRiskType { get; set; }
        public GuaranteedOrderChargeMethod GuaranteedOrderChargeMethod { get; set; }
        public bool AutoOrdersEnabled { get; set; }
        public bool FullOrderMargining { get; set; }
        [JsonIgnore] public Account Account { get; set; }
    }

    /// <summary>An account history line as the client reads it (AccountHistoryItemDto).</summary>
    internal class HistoryItem
    {
        public long GeneralLedgerReference { get; set; }
        public DateTime Date { get; set; }
        public LedgerProcessType LedgerProcessType { get; set; }
        public string MarketName { get; set; }
        public decimal? OpeningTradeBookingPrice { get; set; }
        public decimal? ClosingTradeBookingPrice { get; set; }
        public decimal? Quantity { get; set; }
        public int CurrencyId { get; set; }
        public decimal Amount { get; set; }
        public DateTime? TradeMatchBookingDate { get; set; }
        public decimal RunningAmount { get; set; }
        public decimal? ExchangeRate { get; set; }
    }

    /// <summary>A history line in the data file: dates are given as days before the server starts.</summary>
    internal class HistorySeed : HistoryItem
    {
        public double DaysAgo { get; set; }
        public double? TradeMatchBookingDaysAgo { get; set; }
    }

    internal class Account
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int CurrencyId { get; set; }
        public double UtcOffsetMinutes { get; set; }
        public string PreferredLanguageCode { get; set; }
        public decimal Credit { get; set; }
        public decimal WaivedDeposit { get; set; }
        public List<TradingAccount> TradingAccounts { get; set; } = new List<TradingAccount>();
        public List<HistorySeed> History { get; set; } = new List<HistorySeed>();
        [JsonIgnore] public List<HistoryItem> Ledger { get; } = new List<HistoryItem>();
        [JsonIgnore] public long ResourcesSeq { get; set; }
        public decimal CashBalance => Ledger.Count == 0 ? 0 : Ledger[Ledger.Count - 1].RunningAmount;
    }

    internal class Market
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public ProductType MarketType { get; set; }
        public LifecycleType LifecycleType { get; set; } = LifecycleType.Daily;
        public UnderlyingType UnderlyingType { get; set; }
        public int CurrencyId { get; set; } = 1;
        public int DecimalPlaces { get; set; }
        public decimal MaxStake { get; set; }
        public decimal MinStake { get; set; }
        public decimal BetPer { get; set; } = 1;
        public bool TradeViaApi { get; set; } = true;
        public MarketStatus MarketStatus { get; set; } = MarketStatus.Open;
        public bool AllowSimpleOrders { get; set; } = true;
        public bool AllowContingentOrders { get; set; } = true;
        public bool AllowTrailingOrders { get; set; } = true;
        public bool AllowGuaranteedOrders { get; set; } = true;
        public string BasisOfExpiry { get; set; } = "Rolling daily, no expiry";
        public string BasisOfLastTrading { get; set; } = "Trades until closed";
        public bool IsTwentyFourHours { get; set; }
        public TimeSpan? MarketOpenTime { get; set; }
        public TimeSpan? MarketCloseTime { get; set; }
        public decimal GuaranteedCharge { get; set; }
        public DistanceType GuaranteedChargeType { get; set; }
        public decimal GuaranteedMinDistance { get; set; }
        public DistanceType GuaranteedMinDistanceType { get; set; }
        public int ExchangeId { get; set; }
        public decimal MinMarginRequirement { get; set; }
        public SettlementType SettlementType { get; set; } = SettlementType.Cash;
        public int? ExpiryDaysAhead { get; set; }
        public decimal Bid { get; set; }
        public decimal Ask { get; set; }

        [JsonIgnore] public DateTime? ExpiryDate { get; set; }
        [JsonIgnore] public decimal High { get; set; }
        [JsonIgnore] public decimal Low { get; set; }
        [JsonIgnore] public decimal OpeningMid { get; set; }
        [JsonIgnore] public long PriceId { get; set; }
        [JsonIgnore] public long Seq { get; set; }

        public bool IsTrading => TradeViaApi && MarketStatus == MarketStatus.Open;
        /// <summary>Orders are taken while the market is open or closed for the day, not when it has finished or not started.</summary>
        public bool TakesOrders => TradeViaApi && (MarketStatus == MarketStatus.Open || MarketStatus == MarketStatus.Closed || MarketStatus == MarketStatus.ExchangeBreak
                                                   || MarketStatus == MarketStatus.ExchangeOnHoliday || MarketStatus == MarketStatus.ExchangeClosed);
        public decimal ChangeOnDay => Math.Round((Bid + Ask) / 2 - OpeningMid, DecimalPlaces + 1);
        public decimal ChangeOnDayPercentage => OpeningMid == 0 ? 0 : Math.Round(ChangeOnDay / OpeningMid * 100, 2);
    }

    internal class MarketList
    {
        public int Id { get; set; }
        public MarketListType Type { get; set; }
        public ProductType ProductType { get; set; }
        public string Name { get; set; }
        public int? ParentId { get; set; }
        public bool IsDefault { get; set; }
        public int? AccountId { get; set; }
        public List<int> MarketIds { get; set; } = new List<int>();
    }

    internal class FinancialBand
    {
        public int Id { get; set; }
        public int LowerLimit { get; set; }
        public decimal AccountOperatorPercentage { get; set; }
        public decimal Amount { get; set; }
        public bool Active { get; set; }
        public UnitType UnitType { get; set; }
    }

    internal class FinancialProfile
    {
        public List<int> MarketIDs { get; set; } = new List<int>();
        public List<FinancialBand> Bands { get; set; } = new List<FinancialBand>();
    }

    internal class FinancialProfiles
    {
        public FinancialProfile DefaultProfile { get; set; } = new FinancialProfile();
        public List<FinancialProfile> MarketProfiles { get; set; } = new List<FinancialProfile>();

        public FinancialBand BandFor(int marketId, decimal quantity)
        {
            var profile = MarketProfiles.FirstOrDefault(p => p.MarketIDs.Contains(marketId)) ?? DefaultProfile;
            return profile.Bands.OrderBy(b => b.LowerLimit).LastOrDefault(b => b.LowerLimit <= Math.Abs(quantity));
        }
    }

    internal class ProfileSet
    {
        public FinancialProfiles Spreads { get; set; } = new FinancialProfiles();
        public FinancialProfiles Margins { get; set; } = new FinancialProfiles();
    }

    internal class Trade
    {
        public long Id { get; set; }
        public TradingAccount TradingAccount { get; set; }
        public Market Market { get; set; }
        public decimal Quantity { get; set; }
        public DateTime BookingTime { get; set; }
        public decimal CurrentPrice { get; set; }
        public decimal OpenPnl { get; set; }
        public int CurrencyId { get; set; }
        public decimal MarginRequirement { get; set; }
        public decimal BookingPrice { get; set; }
        public string Reference { get; set; }
        public TradeStatus Status { get; set; }
        public long Seq { get; set; }
    }

    internal class Order
    {
        public long Id { get; set; }
        public TradingAccount TradingAccount { get; set; }
        public Market Market { get; set; }
        public OrderType OrderType { get; set; }
        public decimal Quantity { get; set; }
        public OrderStatus Status { get; set; }
        public long? LinkedTradeId { get; set; }
        public int CurrencyId { get; set; }
        public decimal Level { get; set; }
        public decimal? ContingentStopDistance { get; set; }
        public decimal? ContingentLimitDistance { get; set; }
        public decimal? TrailingStep { get; set; }
        public DateTime? TriggeringTime { get; set; }
        public bool IsGuaranteed { get; set; }
        public bool ContingentIsGuaranteedStop { get; set; }
        public string Reference { get; set; }
        public DateTime? ExpiryDateTime { get; set; }
        public long Seq { get; set; }

        /// <summary>Distance in points from the price the order would be dealt at now.</summary>
        public decimal Distance => Math.Round(Math.Abs(Level - (Quantity > 0 ? Market.Ask : Market.Bid)) / Market.BetPer, 2);
    }

    internal class ClosedTrade
    {
        public long Id { get; set; }
        public decimal ClosedQuantity { get; set; }
        public decimal OriginalQuantity { get; set; }
        public decimal RemainingQuantity { get; set; }
        public decimal Pnl { get; set; }
        public decimal TradePrice { get; set; }
        public string Reference { get; set; }
    }

    internal class TradeOutcome
    {
        public Trade Opened { get; set; }
        public decimal RequestedPrice { get; set; }
        public List<Order> OpenedOrders { get; } = new List<Order>();
        public List<ClosedTrade> Closed { get; } = new List<ClosedTrade>();
    }

    internal class Resources
    {
        public int ClientAccountId { get; set; }
        public decimal CashBalance { get; set; }
        public decimal OpenPnl { get; set; }
        public decimal NetEquity { get; set; }
        public decimal MarginRequirement { get; set; }
        public decimal AvailableBalance { get; set; }
        public decimal Credit { get; set; }
        public decimal WaivedDeposit { get; set; }
        public decimal TotalPosition { get; set; }
    }

    internal class LoginSession
    {
        public string Token { get; set; }
        public User User { get; set; }
    }

    /// <summary>One error report the client posted (the client's SessionError), with the user who sent it.</summary>
    public class ErrorReport
    {
        public DateTime DateTime { get; set; }
        public string ClassName { get; set; }
        public string State { get; set; }
        public string ExceptionName { get; set; }
        public string ErrorMessage { get; set; }
        public string StackTrace { get; set; }
        public string AdditionalTrace { get; set; }
        /// <summary>Set by the server: the logged-in user whose token came with the report, or null.</summary>
        public string Username { get; set; }
    }

    internal class State : IDisposable
    {
        private static readonly JsonSerializerOptions DataOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            Converters = { new JsonStringEnumConverter() }
        };

        public readonly object Sync = new object();
        public readonly long Era = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        private long _seq;
        private long _ids = 100000;
        private long _ledgerReferences = 700000;
        private readonly Random _random = new Random();
        private Timer _timer;

        public ServerConfig Config { get; private set; }
        public List<User> Users { get; private set; }
        public Dictionary<int, Account> Accounts { get; private set; }
        public Dictionary<int, Market> Markets { get; private set; }
        public List<MarketList> Lists { get; private set; }
        public Dictionary<ProductType, ProfileSet> Profiles { get; private set; }
        public Dictionary<long, Trade> Trades { get; } = new Dictionary<long, Trade>();
        public Dictionary<long, Order> Orders { get; } = new Dictionary<long, Order>();
        public ConcurrentDictionary<string, LoginSession> Logins { get; } = new ConcurrentDictionary<string, LoginSession>();
        public List<ErrorReport> ErrorReports { get; } = new List<ErrorReport>();
        public Streams Streams { get; set; }

        private class UsersFile
        {
            public List<User> Users { get; set; }
            public List<Account> Accounts { get; set; }
        }

        public static State Load(string folder)
        {
            T Read<T>(string name) => JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(folder, name)), DataOptions);

            var state = new State();
            state.Config = Read<ServerConfig>("config.json");
            var users = Read<UsersFile>("users.json");
            state.Accounts = users.Accounts.ToDictionary(a => a.Id);
            state.Users = users.Users;
            state.Markets = Read<List<Market>>("markets.json").ToDictionary(m => m.Id);
            state.Lists = Read<List<MarketList>>("marketlists.json");
            state.Profiles = Read<Dictionary<ProductType, ProfileSet>>("profiles.json");

            var now = DateTime.UtcNow;
            foreach (var user in state.Users)
                user.Account = state.Accounts[user.AccountId];
            foreach (var account in state.Accounts.Values)
            {
                foreach (var ta in account.TradingAccounts)
                    ta.Account = account;
                // Running amounts and ledger references are worked out from the seeded lines in date order.
                foreach (var seed in account.History.OrderByDescending(h => h.DaysAgo))
                {
                    state.AddLedger(account, seed.LedgerProcessType, seed.MarketName, seed.OpeningTradeBookingPrice, seed.ClosingTradeBookingPrice,
                        seed.Quantity, seed.Amount, seed.TradeMatchBookingDaysAgo.HasValue ? now.AddDays(-seed.TradeMatchBookingDaysAgo.Value) : (DateTime?)null,
                        seed.CurrencyId == 0 ? account.CurrencyId : seed.CurrencyId, now.AddDays(-seed.DaysAgo));
                }
            }
            foreach (var market in state.Markets.Values)
            {
                market.OpeningMid = (market.Bid + market.Ask) / 2;
                market.High = market.Ask;
                market.Low = market.Bid;
                market.PriceId = market.Id * 1000000L;
                market.Seq = state.NextSeq();
                if (market.ExpiryDaysAhead.HasValue)
                    market.ExpiryDate = now.Date.AddDays(market.ExpiryDaysAhead.Value);
            }
            foreach (var account in state.Accounts.Values)
                account.ResourcesSeq = state.NextSeq();
            return state;
        }

        public void StartPrices()
        {
            _timer = new Timer(_ => MovePrices(), null, Config.PriceIntervalMilliseconds, Config.PriceIntervalMilliseconds);
        }

        public void Dispose()
        {
            _timer?.Dispose();
        }

        public long NextSeq() => ++_seq;
        public long CurrentSeq => _seq;
        private long NextId() => ++_ids;

        public Market Market(int id) => Markets.TryGetValue(id, out var m) ? m : null;

        public IEnumerable<Trade> OpenTrades(int tradingAccountId) =>
            Trades.Values.Where(t => t.Status == TradeStatus.Open && t.TradingAccount.Id == tradingAccountId).OrderBy(t => t.Id);

        public IEnumerable<Order> ActiveOrders(Func<Order, bool> filter) =>
            Orders.Values.Where(o => o.Status == OrderStatus.Active && filter(o)).OrderBy(o => o.Id);

        public bool HasLinkedOrders(Trade t) => ActiveOrders(o => o.LinkedTradeId == t.Id).Any();

        /// <summary>The markets of a list and of all lists below it, in list order.</summary>
        public List<int> ListMarketIds(MarketList list) =>
            list.MarketIds.Concat(Lists.Where(l => l.ParentId == list.Id).SelectMany(ListMarketIds)).Distinct().ToList();

        // ---- money ----

        public decimal Pnl(Market m, ProductType type, decimal quantity, decimal openPrice, decimal closePrice) =>
            Math.Round((closePrice - openPrice) * quantity / (type == ProductType.SpreadBet ? m.BetPer : 1), 2);

        /// <summary>Notional value times the margin profile's percentage band for the quantity (the market's minimum if no band).</summary>
        public decimal Margin(TradingAccount ta, Market m, decimal quantity, decimal price)
        {
            var band = Profiles.TryGetValue(ta.AccountType, out var set) ? set.Margins.BandFor(m.Id, quantity) : null;
            var percentage = band?.Amount ?? m.MinMarginRequirement;
            return Math.Round(Notional(ta.AccountType, m, quantity, price) * percentage / 100, 2);
        }

        private static decimal Notional(ProductType type, Market m, decimal quantity, decimal price) =>
            Math.Abs(quantity) * price / (type == ProductType.SpreadBet ? m.BetPer : 1);

        private void Revalue(Trade t)
        {
            t.CurrentPrice = t.Quantity > 0 ? t.Market.Bid : t.Market.Ask;
            t.OpenPnl = Pnl(t.Market, t.TradingAccount.AccountType, t.Quantity, t.BookingPrice, t.CurrentPrice);
            t.MarginRequirement = Margin(t.TradingAccount, t.Market, t.Quantity, t.CurrentPrice);
        }

        public Resources ResourcesOf(Account account)
        {
            var trades = Trades.Values.Where(t => t.Status == TradeStatus.Open && t.TradingAccount.Account == account).ToList();
            var r = new Resources
            {
                ClientAccountId = account.Id,
                CashBalance = account.CashBalance,
                OpenPnl = trades.Sum(t => t.OpenPnl),
                MarginRequirement = trades.Sum(t => t.MarginRequirement),
                Credit = account.Credit,
                WaivedDeposit = account.WaivedDeposit,
                TotalPosition = Math.Round(trades.Sum(t => Notional(t.TradingAccount.AccountType, t.Market, t.Quantity, t.CurrentPrice)), 2)
            };
            r.NetEquity = r.CashBalance + r.OpenPnl;
            r.AvailableBalance = r.NetEquity + r.Credit + r.WaivedDeposit - r.MarginRequirement;
            return r;
        }

        private void AddLedger(Account account, LedgerProcessType type, string marketName, decimal? opening, decimal? closing, decimal? quantity,
            decimal amount, DateTime? matchDate, int currencyId, DateTime date)
        {
            account.Ledger.Add(new HistoryItem
            {
                GeneralLedgerReference = ++_ledgerReferences,
                Date = date,
                LedgerProcessType = type,
                MarketName = marketName,
                OpeningTradeBookingPrice = opening,
                ClosingTradeBookingPrice = closing,
                Quantity = quantity,
                CurrencyId = currencyId,
                Amount = amount,
                TradeMatchBookingDate = matchDate,
                RunningAmount = account.CashBalance + amount
            });
        }

        private void Changed(Account account)
        {
            account.ResourcesSeq = NextSeq();
            Streams.PublishResources(account, ResourcesOf(account));
        }

        // ---- prices ----

        private void MovePrices()
        {
            lock (Sync)
            {
                var moved = new HashSet<Market>();
                foreach (var m in Markets.Values.Where(m => m.MarketStatus == MarketStatus.Open))
                {
                    if (_random.NextDouble() < 0.4)
                        continue;
                    // A random step of up to one spread, in the market's decimal places.
                    var step = Math.Round((decimal)(_random.NextDouble() * 2 - 1) * (m.Ask - m.Bid), m.DecimalPlaces);
                    if (step == 0 || m.Bid + step <= 0)
                        continue;
                    m.Bid += step;
                    m.Ask += step;
                    m.High = Math.Max(m.High, m.Ask);
                    m.Low = Math.Min(m.Low, m.Bid);
                    m.PriceId++;
                    m.Seq = NextSeq();
                    moved.Add(m);
                    Streams.PublishMarket(m);
                }

                var accounts = new HashSet<Account>();
                foreach (var t in Trades.Values.Where(t => t.Status == TradeStatus.Open && moved.Contains(t.Market)))
                {
                    Revalue(t);
                    t.Seq = NextSeq();
                    Streams.PublishTrade(t, "UPDATE", false);
                    accounts.Add(t.TradingAccount.Account);
                }
                foreach (var account in accounts)
                    Changed(account);
            }
        }

        // ---- rules ----

        /// <summary>The rules every booking on a market goes through; returns the rejection reason's name, or null.</summary>
        private static string CheckMarket(TradingAccount ta, Market m, decimal quantity, int currencyId, bool guaranteed, bool canDo, bool order = false)
        {
            if (m == null) return "MarketNotFound";
            if (m.MarketType != ta.AccountType) return "MarketAccountTypeMismatch";
            if (!canDo) return "SuspendedAccount";
            if (quantity == 0) return "ZeroQuantity";
            if (!(order ? m.TakesOrders : m.IsTrading)) return "MarketIsNotTrading";
            if (Math.Abs(quantity) < m.MinStake) return "MinStakeLimitExceeded";
            if (Math.Abs(quantity) > m.MaxStake) return "MaxStakeLimitExceeded";
            if (!ta.CurrencyIds.Contains(currencyId)) return "UnsupportedCurrency";
            if (guaranteed && !m.AllowGuaranteedOrders) return "GuaranteedOrdersNotAllowed";
            return null;
        }

        private static int Reason<T>(string name) where T : struct, Enum =>
            Convert.ToInt32(name == null ? default(T) : Enum.TryParse<T>(name, out var value) ? value : Enum.Parse<T>("Other"));

        private static OrderType TypeFor(Market m, decimal quantity, decimal level) =>
            quantity > 0 ? (level >= m.Ask ? OrderType.Stop : OrderType.Limit) : (level <= m.Bid ? OrderType.Stop : OrderType.Limit);

        // ---- trades ----

        /// <summary>POST Trades: closes opposite open trades of the market (unless forced open) at the price sent, opens the rest at the current price.</summary>
        public void BookTrade(User user, TradingAccount ta, Guid requestId, TradeRequest r)
        {
            var m = Market(r.MarketId);
            var reason = CheckMarket(ta, m, r.Quantity, r.CurrencyId, r.IsGuaranteedStop, user.CanTrade);
            var outcome = reason == null ? Fill(ta, m, r.Quantity, r.ForceOpen, r.BookingBid, r.BookingOffer, r.CurrencyId, r.StopDistance, r.LimitDistance, r.TrailingStep, r.IsGuaranteedStop, out reason) : null;
            Streams.PublishTradeResponse("PAPI.V1.TBRs", user, requestId, r.MarketId, m?.Name, Reason<TradeRejectionReason>(reason), outcome);
        }

        /// <summary>POST MarketOrders: lots at the current price, distances given in points or as a percentage of the price.</summary>
        public void BookMarketOrder(User user, TradingAccount ta, Guid requestId, MarketOrderRequest r)
        {
            var m = Market(r.MarketId);
            var reason = CheckMarket(ta, m, r.Lots, r.CurrencyId, false, user.CanTrade);
            decimal? Points(PriceDistance d) => d == null ? (decimal?)null
                : d.DistanceType == DistanceType.Percentage ? Math.Round((m.Bid + m.Ask) / 2 * d.Distance / 100 / m.BetPer, 2) : d.Distance;
            var outcome = reason == null ? Fill(ta, m, r.Lots, false, null, null, r.CurrencyId, Points(r.StopDistance), Points(r.LimitDistance), r.TrailingStep, false, out reason) : null;
            Streams.PublishTradeResponse("PAPI.V1.MOBRs", user, requestId, r.MarketId, m?.Name, Reason<MarketOrderRejectionReason>(reason), outcome);
        }

        /// <summary>DELETE Trades/{id}: closes the whole trade at the price sent with it (the current price if none).</summary>
        public void CloseTrade(User user, Trade t, Guid requestId, PriceMeta price)
        {
            var m = t.Market;
            string reason = t.Status != TradeStatus.Open ? "TradeNotOpen" : !user.CanTrade ? "SuspendedAccount" : !m.IsTrading ? "MarketIsNotTrading" : null;
            TradeOutcome outcome = null;
            if (reason == null)
            {
                outcome = new TradeOutcome();
                outcome.Closed.Add(Close(t, Math.Abs(t.Quantity), t.Quantity > 0 ? price?.Bid ?? m.Bid : price?.Ask ?? m.Ask));
                Changed(t.TradingAccount.Account);
            }
            Streams.PublishTradeResponse("PAPI.V1.TBRs", user, requestId, m.Id, m.Name, Reason<TradeRejectionReason>(reason), outcome);
        }

        private TradeOutcome Fill(TradingAccount ta, Market m, decimal quantity, bool forceOpen, decimal? sentBid, decimal? sentOffer, int currencyId,
            decimal? stopDistance, decimal? limitDistance, decimal? trailingStep, bool guaranteedStop, out string reason)
        {
            var opposite = forceOpen ? new List<Trade>() : OpenTrades(ta.Id).Where(t => t.Market == m && Math.Sign(t.Quantity) == -Math.Sign(quantity)).ToList();
            var closable = opposite.Sum(t => Math.Abs(t.Quantity));
            var opening = Math.Sign(quantity) * Math.Max(0, Math.Abs(quantity) - closable);
            var openPrice = quantity > 0 ? m.Ask : m.Bid;
            if (opening != 0 && Margin(ta, m, opening, openPrice) > ResourcesOf(ta.Account).AvailableBalance)
            {
                reason = "MarginRequirementNotMet";
                return null;
            }

            reason = null;
            var outcome = new TradeOutcome();
            var remaining = quantity;
            foreach (var t in opposite)
            {
                if (remaining == 0) break;
                var take = Math.Min(Math.Abs(remaining), Math.Abs(t.Quantity));
                outcome.Closed.Add(Close(t, take, t.Quantity > 0 ? sentBid ?? m.Bid : sentOffer ?? m.Ask));
                remaining += Math.Sign(t.Quantity) * take;
            }

            if (remaining != 0)
            {
                var trade = new Trade
                {
                    Id = NextId(), TradingAccount = ta, Market = m, Quantity = remaining, BookingTime = DateTime.UtcNow,
                    CurrencyId = currencyId, BookingPrice = openPrice, Status = TradeStatus.Open
                };
                trade.Reference = "T" + trade.Id;
                Revalue(trade);
                Trades[trade.Id] = trade;
                outcome.Opened = trade;
                outcome.RequestedPrice = remaining > 0 ? sentOffer ?? m.Ask : sentBid ?? m.Bid;
                // Stop and limit distances (in points) become orders linked to the new trade.
                if (stopDistance.HasValue)
                    outcome.OpenedOrders.Add(NewOrder(ta, m, OrderType.Stop, -remaining, openPrice - Math.Sign(remaining) * stopDistance.Value * m.BetPer,
                        trade.Id, currencyId, null, null, trailingStep, guaranteedStop, false, null));
                if (limitDistance.HasValue)
                    outcome.OpenedOrders.Add(NewOrder(ta, m, OrderType.Limit, -remaining, openPrice + Math.Sign(remaining) * limitDistance.Value * m.BetPer,
                        trade.Id, currencyId, null, null, null, false, false, null));
                trade.Seq = NextSeq();
                Streams.PublishTrade(trade, "ADD", false);
            }
            Changed(ta.Account);
            return outcome;
        }

        /// <summary>Closes part or all of a trade at the given price, books the profit or loss to the account's ledger.</summary>
        private ClosedTrade Close(Trade t, decimal take, decimal price)
        {
            var original = t.Quantity;
            var closedQuantity = Math.Sign(original) * take;
            var pnl = Pnl(t.Market, t.TradingAccount.AccountType, closedQuantity, t.BookingPrice, price);
            t.Quantity -= closedQuantity;
            AddLedger(t.TradingAccount.Account, LedgerProcessType.Trade, t.Market.Name, t.BookingPrice, price, closedQuantity, pnl, t.BookingTime, t.CurrencyId, DateTime.UtcNow);
            if (t.Quantity == 0)
            {
                t.Status = TradeStatus.Closed;
                foreach (var o in ActiveOrders(o => o.LinkedTradeId == t.Id).ToList())
                {
                    o.Status = OrderStatus.Cancelled;
                    o.Seq = NextSeq();
                    Streams.PublishOrder(o, "UPDATE", true);
                }
            }
            else
            {
                Revalue(t);
            }
            t.Seq = NextSeq();
            Streams.PublishTrade(t, "UPDATE", t.Status != TradeStatus.Open);
            return new ClosedTrade
            {
                Id = t.Id, ClosedQuantity = closedQuantity, OriginalQuantity = original, RemainingQuantity = t.Quantity,
                Pnl = pnl, TradePrice = price, Reference = t.Reference
            };
        }

        // ---- orders ----

        private Order NewOrder(TradingAccount ta, Market m, OrderType type, decimal quantity, decimal level, long? linkedTradeId, int currencyId,
            decimal? contingentStop, decimal? contingentLimit, decimal? trailingStep, bool guaranteed, bool contingentGuaranteed, DateTime? expiry)
        {
            var o = new Order
            {
                Id = NextId(), TradingAccount = ta, Market = m, OrderType = type, Quantity = quantity, Status = OrderStatus.Active,
                LinkedTradeId = linkedTradeId, CurrencyId = currencyId, Level = Math.Round(level, m.DecimalPlaces),
                ContingentStopDistance = contingentStop, ContingentLimitDistance = contingentLimit, TrailingStep = trailingStep,
                IsGuaranteed = guaranteed && (type == OrderType.Stop || linkedTradeId.HasValue), ContingentIsGuaranteedStop = contingentGuaranteed, ExpiryDateTime = expiry
            };
            o.Reference = "O" + o.Id;
            o.Seq = NextSeq();
            Orders[o.Id] = o;
            Streams.PublishOrder(o, "ADD", false);
            return o;
        }

        private string CheckLinked(TradingAccount ta, Trade t, decimal quantity, OrderType type, long? editedOrderId)
        {
            if (t.Status != TradeStatus.Open) return "TradeQuantityExceeded";
            // An order placed on a trade carries the trade's sign (its type then follows from that and the level, so a
            // stop-loss comes out as Limit); an edit keeps the order's own sign.
            var sign = editedOrderId.HasValue ? Math.Sign(Orders[editedOrderId.Value].Quantity) : Math.Sign(t.Quantity);
            if (Math.Sign(quantity) != sign) return "IncorrectQuantity";
            if (Math.Abs(quantity) > Math.Abs(t.Quantity)) return "TradeQuantityExceeded";
            if (!ta.AllowMultipleClosingOrders && ActiveOrders(o => o.LinkedTradeId == t.Id && o.OrderType == type && o.Id != editedOrderId).Any())
                return "MultipleClosingOrdersNotAlowed";
            return null;
        }

        /// <summary>POST Orders (trade null) or POST Trades/{id}/Orders (a stop or limit order linked to the trade).</summary>
        public void BookOrder(User user, TradingAccount ta, Guid requestId, OrderRequest r, Trade trade)
        {
            var m = trade?.Market ?? Market(r.MarketId);
            var reason = CheckMarket(ta, m, r.Quantity, r.CurrencyId, r.IsGuaranteedStop || r.ContingentIsGuaranteedStop, user.CanPlaceOrder, true);
            var type = m == null ? OrderType.Stop : TypeFor(m, r.Quantity, r.Level);
            if (reason == null && trade == null && !m.AllowSimpleOrders) reason = "StandaloneOrdersNotAllowed";
            if (reason == null && trade == null && (r.ContingentStopDistance.HasValue || r.ContingentLimitDistance.HasValue) && !m.AllowContingentOrders)
                reason = "ContingentOrdersNotAllowed";
            if (reason == null && trade != null) reason = CheckLinked(ta, trade, r.Quantity, type, null);

            Order order = null;
            if (reason == null)
            {
                order = NewOrder(ta, m, type, r.Quantity, r.Level, trade?.Id, r.CurrencyId, r.ContingentStopDistance, r.ContingentLimitDistance,
                    r.TrailingStep, r.IsGuaranteedStop, r.ContingentIsGuaranteedStop, r.ExpiryDateTime);
                if (trade != null)
                {
                    trade.Seq = NextSeq();
                    Streams.PublishTrade(trade, "UPDATE", false);
                }
            }
            Streams.PublishOrderResponse("PAPI.V1.OBRs", "oo", user, requestId, m?.Id ?? r.MarketId, m?.Name, Reason<OrderRejectionReason>(reason), order);
        }

        /// <summary>PUT Orders/{id} or Trades/{t}/Orders/{id}: applies the edited fields sent.</summary>
        public void EditOrder(User user, Order o, Guid requestId, OrderEdit edit)
        {
            var m = o.Market;
            var quantity = edit.Quantity ?? o.Quantity;
            var reason = o.Status != OrderStatus.Active ? "OrderNotActive"
                : CheckMarket(o.TradingAccount, m, quantity, o.CurrencyId, edit.IsGuaranteed ?? o.IsGuaranteed, user.CanPlaceOrder, true);
            if (reason == null && o.LinkedTradeId.HasValue)
                reason = CheckLinked(o.TradingAccount, Trades[o.LinkedTradeId.Value], quantity, o.OrderType, o.Id);
            if (reason == null)
            {
                o.Quantity = quantity;
                o.Level = Math.Round(edit.Level ?? o.Level, m.DecimalPlaces);
                if (edit.Has("ContingentStopDistance")) o.ContingentStopDistance = edit.ContingentStopDistance;
                if (edit.Has("ContingentLimitDistance")) o.ContingentLimitDistance = edit.ContingentLimitDistance;
                if (edit.Has("TrailingStep")) o.TrailingStep = edit.TrailingStep;
                if (edit.Has("ExpiryDateTime")) o.ExpiryDateTime = edit.ExpiryDateTime;
                o.IsGuaranteed = (edit.IsGuaranteed ?? o.IsGuaranteed) && (o.OrderType == OrderType.Stop || o.LinkedTradeId.HasValue);
                o.ContingentIsGuaranteedStop = edit.ContingentIsGuaranteedStop ?? o.ContingentIsGuaranteedStop;
                o.Seq = NextSeq();
                Streams.PublishOrder(o, "UPDATE", false);
            }
            Streams.PublishOrderResponse("PAPI.V1.OERs", "eo", user, requestId, m.Id, m.Name, Reason<OrderRejectionReason>(reason), reason == null ? o : null);
        }

        /// <summary>DELETE Orders/{id} or Trades/{t}/Orders/{id}.</summary>
        public void CancelOrder(User user, Order o, Guid requestId)
        {
            var reason = o.Status != OrderStatus.Active ? "OrderNotActive" : !user.CanPlaceOrder ? "SuspendedAccount" : null;
            if (reason == null)
            {
                o.Status = OrderStatus.Cancelled;
                o.Seq = NextSeq();
                Streams.PublishOrder(o, "UPDATE", true);
                if (o.LinkedTradeId.HasValue)
                {
                    var t = Trades[o.LinkedTradeId.Value];
                    t.Seq = NextSeq();
                    Streams.PublishTrade(t, "UPDATE", t.Status != TradeStatus.Open);
                }
            }
            Streams.PublishOrderResponse("PAPI.V1.OCRs", "co", user, requestId, o.Market.Id, o.Market.Name, Reason<OrderRejectionReason>(reason), reason == null ? o : null);
        }
    }
}
