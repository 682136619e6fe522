using System;
using System.ComponentModel;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;
using TradingServer;
using Xunit;

namespace Swan.Tests.App
{
    /// <summary>
    /// The trading jobs as user "spreads", each checked against what the server then holds: a trade
    /// on 101, stop orders on a trade on 107, an order on 107.
    /// </summary>
    public class TradingTests : AppTest
    {
        public TradingTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void ATradeIsBookedFromAMarketShownInThePositionsAndClosed()
        {
            // Logs in and lands on the trading screen of market 101; the Buy direction must be set
            // before the buy/sell tap so the booking request is a buy.
            OpenMarket(101);
            Do("set MarketBuySellViewModel.Direction Buy", "tap BuySellClickedCommand");
            WaitFor("TradeBookingRequestView");
            // 101 stops offering guaranteed orders while the screen is open, and the guaranteed toggle follows.
            var booking = (TradeBookingRequestViewModel)Device.ViewModel;
            Assert.True(booking.GuaranteedEnabled);
            // The helper returns true only if the view model raised PropertyChanged for
            // `GuaranteedEnabled`, and the second operand checks that the raised value really is
            // false.
            Assert.True(FollowsGuaranteedOrders(booking, "GuaranteedEnabled", 101, false) && !booking.GuaranteedEnabled, "The guaranteed toggle stayed enabled");
            // Puts 101 back to offering guaranteed orders before booking, and its result is not
            // checked.
            FollowsGuaranteedOrders(booking, "GuaranteedEnabled", 101, true);
            Assert.Contains("Enter a quantity.", Do("tap SubmitCommand"));
            // A null acknowledgement shows that the failed validation stopped the submit before
            // any booking request was sent.
            Assert.Null(((TradeBookingRequestViewModel)Device.ViewModel).BookingRequestAcknowledgement);

            // A quantity of 400 is rejected by the server for margin, and the response screen
            // reports that reason rather than a validation text.
            Do("set Quantity 400", "tap SubmitCommand");
            WaitFor("TradeBookingResponseView");
            Assert.Equal(TradeRejectionReason.MarginRequirementNotMet, ((TradeBookingResponseViewModel)Device.ViewModel).RejectionReason);
            Do("back");
            WaitFor("TradeBookingRequestView");
            // With quantity 1, a stop distance of 60 and a limit distance of 80, the booking
            // should open the trade plus one linked stop order and one linked limit order.
            Do("set Quantity 1", "set StopDistance 60", "set LimitDistance 80", "tap SubmitCommand");
            WaitFor("TradeBookingResponseView");
            var response = (TradeBookingResponseViewModel)Device.ViewModel;
            var id = response.OpenedTrade.InstructionIdentifier.SurrogateId;
            Assert.Equal((false, OrderType.Stop), (response.Rejected, response.StopOrder.OrderType));
            Assert.Equal((101, 1m, TradeStatus.Open), OnServer(s => (s.Trades[id].Market.Id, s.Trades[id].Quantity, s.Trades[id].Status)));
            // Both sides are sorted by type, so the comparison does not depend on the order in
            // which the server's dictionary yields the linked orders.
            Assert.Equal(new[] { OrderType.Stop, OrderType.Limit }.OrderBy(t => t), OnServer(s => s.Orders.Values.Where(o => o.LinkedTradeId == id).Select(o => o.OrderType).OrderBy(t => t).ToList()));

            // Backs out past the response, request and trading screens to reach the main menu.
            Do("back", "back", "back");
            WaitFor("MainMenuView");
            // Menu option 3 opens the open positions list, as the wait on `TradesView` confirms.
            Do("tap SelectMainMenuOptionCommand Options 3");
            WaitFor("TradesView");
            Do("tap SelectTradeCommand " + Entity(id));
            WaitFor("EditTradeView");
            // Submitting on the edit-trade screen closes the whole trade, which is checked on the
            // server below.
            Do("tap SubmitCommand");
            WaitFor("TradeBookingResponseView");
            Assert.False(((TradeBookingResponseViewModel)Device.ViewModel).Rejected);
            Assert.Equal(TradeStatus.Closed, OnServer(s => s.Trades[id].Status));
            Do("back");
            WaitFor("TradesView");
            // The list updates asynchronously, so this polls for up to 10 seconds until `Index`
            // reports 0, meaning the trade is no longer listed.
            Assert.True(Device.WaitUntil(() => Index(id) == 0, 10000), "The closed trade stayed in the positions");
        }

        [Fact]
        public void AStopOrderIsAddedToATradeListedEditedAndCancelled()
        {
            LogIn();
            Do("tap SelectMainMenuOptionCommand Options 3");
            WaitFor("TradesView");
            // The trade is opened from a separate session while `TradesView` is already showing,
            // so it can only appear here through the app's live stream, and `Entity` waits for it
            // to arrive.
            var tradeId = OpenTradeElsewhere(107, 2);
            Do("tap SelectTradeCommand " + Entity(tradeId));
            WaitFor("EditTradeView");
            Do("tap SelectTradingMenuItemCommand TradingMenuItems 2");
            WaitFor("LinkedOrderBookingRequestView");
            // Only the level is entered; the quantity of 2 checked on the server comes from the
            // trade itself.
            Do("set Level 60", "tap SubmitCommand");
            WaitFor("OrderBookingResponseView");
            var id = ((OrderBookingResponseViewModel)Device.ViewModel).OpenedOrder.InstructionIdentifier.SurrogateId;
            // The stop carries the trade's sign; below the price on a long trade its type is Limit.
            Assert.Equal((tradeId, OrderType.Limit, 2m, 60m), OnServer(s => (s.Orders[id].LinkedTradeId.Value, s.Orders[id].OrderType, s.Orders[id].Quantity, s.Orders[id].Level)));

            Do("back");
            WaitFor("EditTradeView");
            // Menu item 1 lists the trade's linked orders, where the new stop order is picked.
            Do("tap SelectTradingMenuItemCommand TradingMenuItems 1");
            WaitFor("LinkedOrdersView");
            Do("tap SelectOrderCommand " + Entity(id));
            WaitFor("EditLinkedOrderView");
            Do("set EditableOrder.Level 55", "tap SubmitEditCommand");
            WaitFor("OrderEditingResponseView");
            Assert.Equal(55m, OnServer(s => s.Orders[id].Level));

            Do("back");
            WaitFor("LinkedOrdersView");
            Do("tap SelectOrderCommand " + Entity(id));
            WaitFor("EditLinkedOrderView");
            // Cancelling returns straight to `LinkedOrdersView`, without going through a response
            // screen.
            Do("tap SubmitCancelCommand");
            WaitFor("LinkedOrdersView");
            Assert.Equal(OrderStatus.Cancelled, OnServer(s => s.Orders[id].Status));
            Assert.True(Device.WaitUntil(() => Index(id) == 0, 10000), "The cancelled order stayed in the linked orders");
        }

        [Fact]
        public void AnOrderIsPlacedWithAnExpiryListedEditedAndCancelled()
        {
            // Opens market 107, which starts out not offering guaranteed orders, unlike 101.
            OpenMarket(107);
            Do("tap SelectTradingMenuItemCommand TradingMenuItems 2");
            WaitFor("OrderBookingRequestView");
            // 107 starts to offer guaranteed orders while the screen is open, and the guaranteed toggle follows.
            var booking = (OrderBookingRequestViewModel)Device.ViewModel;
            Assert.False(booking.ContingentGuaranteedEnabled);
            Assert.True(FollowsGuaranteedOrders(booking, "ContingentGuaranteedEnabled", 107, true) && booking.ContingentGuaranteedEnabled, "The guaranteed toggle stayed disabled");
            // Restores 107 to not offering guaranteed orders before the order is filled in.
            FollowsGuaranteedOrders(booking, "ContingentGuaranteedEnabled", 107, false);
            Do("set MarketBuySellViewModel.Direction Buy", "set Quantity -3", "set Level 60", "set ContingentStopDistance 5");
            // The sign comes from the direction, so a negative quantity would book a sell.
            Assert.Contains("The quantity is below the minimum.", Do("tap SubmitCommand"));
            Do("set Quantity 3", "tap ShowExpiryPickerCommand");
            // Showing the picker is expected to open an Android `DatePickerDialog` within 2
            // seconds.
            Assert.True(Device.WaitUntil(() => Device.Dialog is global::Android.App.DatePickerDialog, 2000), "No expiry picker");
            Do("answer Done 2030-06-15", "tap SubmitCommand");
            WaitFor("OrderBookingResponseView");
            var id = ((OrderBookingResponseViewModel)Device.ViewModel).OpenedOrder.InstructionIdentifier.SurrogateId;
            // The server should hold a stand-alone order: the entered market, quantity, level,
            // stop distance and expiry, and no linked trade.
            Assert.Equal((107, 3m, 60m, (decimal?)5m, (DateTime?)new DateTime(2030, 6, 15), (long?)null),
                OnServer(s => (s.Orders[id].Market.Id, s.Orders[id].Quantity, s.Orders[id].Level, s.Orders[id].ContingentStopDistance, s.Orders[id].ExpiryDateTime, s.Orders[id].LinkedTradeId)));
            // The expiry is in the account's time (UTC+1 for "spreads"); the device shows its own.
            var expiryLocal = new DateTime(2030, 6, 14, 23, 0, 0, DateTimeKind.Utc).ToLocalTime();
            Assert.Equal(expiryLocal, ((OrderBookingResponseViewModel)Device.ViewModel).ExpiryLocal);

            Do("back", "back", "back");
            WaitFor("MainMenuView");
            Do("tap SelectMainMenuOptionCommand Options 4");
            WaitFor("OrdersView");
            Do("tap SelectOrderCommand " + Entity(id));
            WaitFor("EditOrderView");
            Do("set EditableOrder.Level 58", "tap SubmitEditCommand");
            WaitFor("OrderEditingResponseView");
            Assert.Equal(58m, OnServer(s => s.Orders[id].Level));
            // Editing only the level must leave the expiry where it was, so the editing response
            // shows the same local expiry.
            Assert.Equal(expiryLocal, ((OrderEditingResponseViewModel)Device.ViewModel).ExpiryLocal);

            Do("back");
            WaitFor("OrdersView");
            Do("tap SelectOrderCommand " + Entity(id));
            WaitFor("EditOrderView");
            Do("tap SubmitCancelCommand");
            WaitFor("OrdersView");
            Assert.Equal(OrderStatus.Cancelled, OnServer(s => s.Orders[id].Status));
            Assert.True(Device.WaitUntil(() => Index(id) == 0, 10000), "The cancelled order stayed in the orders");
        }

        /// <summary>Logs in and opens the market's trading screen, as picking it in the markets search does.</summary>
        private void OpenMarket(int marketId)
        {
            LogIn();
            Do("tap SelectMainMenuOptionCommand Options 1");
            WaitFor("MarketListsView");
            // Publishes the same message a search result selection sends, so the test skips typing
            // into the search UI.
            Mvx.Resolve<IMvxMessenger>().Publish(new MarketSearchResultSelectedMessage(this, new MarketSearchResultDto(marketId, null)));
            WaitFor("TradingView");
        }

        /// <summary>Opens a trade as the same user on another device (through the trading client); returns its id.</summary>
        private long OpenTradeElsewhere(int marketId, decimal quantity)
        {
            // Takes a snapshot of the existing trade ids first, so the new trade can be told apart
            // from those already on the server.
            var known = OnServer(s => s.Trades.Keys.ToList());
            // A separate login and client act as another device; both are disposed as soon as the
            // trade has been submitted.
            using (var session = Server.LogIn("spreads", "spreads123"))
            using (var client = session.Create(ProductType.SpreadBet))
            {
                client.GetMarket(marketId).SubmitTrade(quantity);
            }

            long id = 0;
            // The lambda stores each attempt in `id`; `FirstOrDefault` gives 0 while no unknown
            // key exists yet, so the wait keeps polling until a new id shows up.
            Wait.Until(() => (id = OnServer(s => s.Trades.Keys.FirstOrDefault(k => !known.Contains(k)))) != 0, "the trade on the server");
            return id;
        }

        /// <summary>Sets whether the market offers guaranteed orders and streams it; true once the screen tells of a change to the flag.</summary>
        private bool FollowsGuaranteedOrders(INotifyPropertyChanged screen, string flag, int marketId, bool allow)
        {
            var raised = false;
            // The handler only ever switches `raised` to true, and only for the named property, so
            // other property changes are ignored.
            screen.PropertyChanged += (s, e) => raised |= e.PropertyName == flag;
            OnServer(s =>
            {
                var market = s.Markets[marketId];
                market.AllowGuaranteedOrders = allow;
                // Gives the change a new sequence number from the server state before it is pushed
                // to the streams.
                market.Seq = s.NextSeq();
                s.Streams.PublishMarket(market);
                // The market is returned only because `OnServer` needs a result value.
                return market;
            });
            // Returns false if no change notification arrives within 5 seconds.
            return Device.WaitUntil(() => raised, 5000);
        }

        private T OnServer<T>(Func<State, T> read)
        {
            var state = Server.Host.State;
            // Every read here, and the market change in `FollowsGuaranteedOrders`, runs while
            // holding `state.Sync`.
            lock (state.Sync)
            {
                return read(state);
            }
        }

        /// <summary>"Entities n" for the trade or order listed on this screen, once it shows.</summary>
        private string Entity(long id)
        {
            // Waits up to 10 seconds for the id to appear in the current screen's list, and the
            // failure message names the screen and the id.
            Assert.True(Device.WaitUntil(() => Index(id) > 0, 10000), "Not listed on " + Screen + ": " + id);
            return "Entities " + Index(id);
        }

        /// <summary>The position (from 1) of the trade or order in the screen's list; 0 when not listed.</summary>
        private int Index(long id)
        {
            var trades = Device.ViewModel as TradesViewModel;
            var orders = Device.ViewModel as OrdersListViewModel;
            // A trades screen takes precedence; on any other screen the cast to the orders list is
            // tried, and a missing or null list gives null.
            var ids = trades != null ? trades.Entities?.Select(t => t.InstructionIdentifier.SurrogateId) : orders?.Entities?.Select(o => o.InstructionIdentifier.SurrogateId);
            // `IndexOf` is 0-based and gives -1 when the id is absent: an id in the third row
            // gives 2 + 1 = 3, and an absent one gives -1 + 1 = 0.
            return ids == null ? 0 : ids.ToList().IndexOf(id) + 1;
        }
    }
}
