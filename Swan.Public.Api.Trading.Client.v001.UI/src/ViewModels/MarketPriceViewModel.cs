using System;

using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels {
   /// <summary>
   /// Live price for one market: bid, ask, daily high and low, daily change, and a nested price
   /// state. It is refreshed in place by Update.
   /// </summary>
   public class MarketPriceViewModel : ViewModel, IUpdatableViewModel<MarketPriceDto>, IEquatable<MarketPriceViewModel> {
      private bool _canBookTrade;
      private long _id;
      private int _marketId;
      private DirectionalValueViewModel _bid;
      private DirectionalValueViewModel _ask;
      private decimal _high;
      private decimal _low;
      private DirectionalValueViewModel _changeOnDay;
      private DirectionalValueViewModel _changeOnDayPercentage;
      private MarketPriceStateViewModel _state;

      /////////////////////////////////

      public MarketPriceViewModel(MarketPriceDto marketPrice) {
         // The child view models must exist before Update runs, because Update calls Update on
         // each of them rather than assigning them.
         Bid = new DirectionalValueViewModel(marketPrice.Bid);
         Ask = new DirectionalValueViewModel(marketPrice.Ask);
         ChangeOnDay = new DirectionalValueViewModel(marketPrice.ChangeOnDay);
         ChangeOnDayPercentage = new DirectionalValueViewModel(marketPrice.ChangeOnDayPercentage);
         // The state constructor already applies marketPrice.State. The second pass in Update then
         // finds every flag unchanged and raises nothing.
         State = new MarketPriceStateViewModel(marketPrice.State);

         // Copies Id, MarketId, High, Low and CanBookTrade, and re-applies the child values.
         Update(marketPrice);
      }

      /// <summary>
      /// Applies the values not covered by the standard property updates.
      /// </summary>
      private void CustomUpdate(MarketPriceDto update) {
         // Taken as sent in the dto. It is independent of the value State.CanBookTrade computes
         // from the flags, so the two can differ.
         CanBookTrade = update.CanBookTrade;
         // Bid and Ask are changed in place, so their own setters never fire. These raises make
         // bindings re-read them after every update, even an unchanged one. BidChanged and
         // AskChanged are not raised.
         RaisePropertyChanged(() => Bid);
         RaisePropertyChanged(() => Ask);
      }

      /// <summary>
      /// Whether trade executions are permitted for this price
      /// </summary>
      public bool CanBookTrade {
         get { return _canBookTrade; }
         // Private, so only an update from a dto can change it.
         private set {
            if (value == _canBookTrade) {
               return;
            }
            _canBookTrade = value;
            RaisePropertyChanged(() => CanBookTrade);
         }
      }

      /// <summary>
      /// Update any changed values.
      /// </summary>
      public virtual void Update(MarketPriceDto update) {
         Id = update.Id;
         MarketId = update.MarketId;

         // The child objects keep their identity. BidChanged, AskChanged, ChangeOnDayChanged,
         // ChangeOnDayPercentageChanged and StateChanged fire only when the property itself is
         // assigned.
         Bid.Update(update.Bid);
         Ask.Update(update.Ask);
         High = update.High;
         Low = update.Low;
         ChangeOnDay.Update(update.ChangeOnDay);
         ChangeOnDayPercentage.Update(update.ChangeOnDayPercentage);
         // Changes here raise the flag events on State, never StateChanged on this object.
         State.Update(update.State);

         // Runs last, so the Bid and Ask notifications arrive after every other value, including
         // High and Low, is already current.
         CustomUpdate(update);
      }

      /// <summary>
      /// The price's unique database ID.
      /// </summary>
      public long Id {
         get { return _id; }
         set {
            if (value == _id) {
               return;
            }
            _id = value;
            RaisePropertyChanged(() => Id);
            InvokeIdChanged();
         }
      }

      public event EventHandler IdChanged;

      private void InvokeIdChanged() {
         var handler = IdChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The reference to a Market domain unique identifier.
      /// </summary>
      public int MarketId {
         get { return _marketId; }
         set {
            if (value == _marketId) {
               return;
            }
            _marketId = value;
            RaisePropertyChanged(() => MarketId);
            InvokeMarketIdChanged();
         }
      }

      public event EventHandler MarketIdChanged;

      private void InvokeMarketIdChanged() {
         var handler = MarketIdChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The latest unambiguous indication of the demand for an instrument at this price
      /// </summary>
      public DirectionalValueViewModel Bid {
         get { return _bid; }
         set {
            if (Equals(value, _bid)) {
               return;
            }
            _bid = value;
            RaisePropertyChanged(() => Bid);
            InvokeBidChanged();
         }
      }

      public event EventHandler BidChanged;

      private void InvokeBidChanged() {
         var handler = BidChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The latest unambiguous indication of the supply of an instrument at this price
      /// </summary>
      public DirectionalValueViewModel Ask {
         get { return _ask; }
         set {
            if (Equals(value, _ask)) {
               return;
            }
            _ask = value;
            RaisePropertyChanged(() => Ask);
            InvokeAskChanged();
         }
      }

      public event EventHandler AskChanged;

      private void InvokeAskChanged() {
         var handler = AskChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The highest price from the execution venue over a time period;
      /// normally a trading day.
      /// </summary>
      public decimal High {
         get { return _high; }
         set {
            if (value == _high) {
               return;
            }
            _high = value;
            RaisePropertyChanged(() => High);
            InvokeHighChanged();
         }
      }

      public event EventHandler HighChanged;

      private void InvokeHighChanged() {
         var handler = HighChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The lowest price from the execution venue over a time period;
      /// normally a trading day.
      /// </summary>
      public decimal Low {
         get { return _low; }
         set {
            if (value == _low) {
               return;
            }
            _low = value;
            RaisePropertyChanged(() => Low);
            InvokeLowChanged();
         }
      }

      public event EventHandler LowChanged;

      private void InvokeLowChanged() {
         var handler = LowChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The price difference (current price less last trading day's close).
      /// </summary>
      public DirectionalValueViewModel ChangeOnDay {
         get { return _changeOnDay; }
         set {
            if (Equals(value, _changeOnDay)) {
               return;
            }
            _changeOnDay = value;
            RaisePropertyChanged(() => ChangeOnDay);
            InvokeChangeOnDayChanged();
         }
      }

      public event EventHandler ChangeOnDayChanged;

      private void InvokeChangeOnDayChanged() {
         var handler = ChangeOnDayChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The price difference percentage (((current price less last trading day's close)
      /// / last trading day's close) * 100)).
      /// </summary>
      public DirectionalValueViewModel ChangeOnDayPercentage {
         get { return _changeOnDayPercentage; }
         set {
            if (Equals(value, _changeOnDayPercentage)) {
               return;
            }
            _changeOnDayPercentage = value;
            RaisePropertyChanged(() => ChangeOnDayPercentage);
            InvokeChangeOnDayPercentageChanged();
         }
      }

      public event EventHandler ChangeOnDayPercentageChanged;

      private void InvokeChangeOnDayPercentageChanged() {
         var handler = ChangeOnDayPercentageChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// State information on the price which provides greater details on the price context.
      /// </summary>
      public MarketPriceStateViewModel State {
         get { return _state; }
         set {
            // MarketPriceStateViewModel compares by flags. Assigning a different instance with
            // equal flags keeps the old instance, and subscribers to the old instance keep
            // receiving its events.
            if (Equals(value, _state)) {
               return;
            }
            _state = value;
            RaisePropertyChanged(() => State);
            InvokeStateChanged();
         }
      }

      public event EventHandler StateChanged;

      private void InvokeStateChanged() {
         var handler = StateChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      public MarketPriceDto ToDto() {
         var marketPriceDto = new MarketPriceDto(
             Id,
             MarketId,
             Bid.ToDto(),
             Ask.ToDto(),
             High,
             Low,
             ChangeOnDay.ToDto(),
             ChangeOnDayPercentage.ToDto(),
             State.ToDto());

         return marketPriceDto;
      }

      public bool Equals(MarketPriceViewModel other) {
         if (ReferenceEquals(null, other)) {
            return false;
         }
         if (ReferenceEquals(this, other)) {
            return true;
         }
         return Id == other.Id
             && MarketId == other.MarketId
             && Bid == other.Bid
             && Ask == other.Ask
             && High == other.High
             && Low == other.Low
             && ChangeOnDay == other.ChangeOnDay
             && ChangeOnDayPercentage == other.ChangeOnDayPercentage
             && Equals(State, other.State);
      }

      public override bool Equals(object obj) {
         if (ReferenceEquals(null, obj)) {
            return false;
         }
         if (ReferenceEquals(this, obj)) {
            return true;
         }
         // An exact type match is required, so a subclass instance never equals a base instance.
         if (obj.GetType() != GetType()) {
            return false;
         }
         return Equals((MarketPriceViewModel)obj);
      }

      /// <summary>
      /// Null children contribute 0. Every component is mutable, so the hash changes as updates
      /// arrive.
      /// </summary>
      public override int GetHashCode() {
         unchecked {
            // With Id 5 and MarketId 2, the first two steps give 5 * 397 ^ 2 = 1987.
            int hashCode = Id.GetHashCode();
            hashCode = (hashCode * 397) ^ MarketId;
            hashCode = (hashCode * 397) ^ (Bid != null ? Bid.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Ask != null ? Ask.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ High.GetHashCode();
            hashCode = (hashCode * 397) ^ Low.GetHashCode();
            hashCode = (hashCode * 397) ^ (ChangeOnDay != null ? ChangeOnDay.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (ChangeOnDayPercentage != null ? ChangeOnDayPercentage.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (State != null ? State.GetHashCode() : 0);
            return hashCode;
         }
      }
   }
}
