using System;

using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels {
   /// <summary>
   /// Holds the six price-state flags of one price. Whether a trade may be booked or an order
   /// placed is computed from these flags each time it is read.
   /// </summary>
   public class MarketPriceStateViewModel : ViewModel, IMarketTradingPriceStateEntity, IUpdatableViewModel<MarketPriceStateDto>, IEquatable<MarketPriceStateViewModel> {
      private bool _canBookTrade;
      private bool _canPlaceOrder;
      private bool _indicative;
      private bool _fast;
      private bool _wide;
      private bool _stale;
      private bool _misconfigured;
      private bool _unavailable;

      //////////////////////////////////////////////////////////

      public MarketPriceStateViewModel(MarketPriceStateDto marketPriceState) {
         // All flags start false, so only the flags that arrive true raise notifications here, and
         // no handler can be attached yet. A null dto throws inside Update.
         Update(marketPriceState);
      }

      // Decision points

      /// <summary>
      /// Whether the user can book a trade at this price. Checked before firing a trade.
      /// </summary>
      public bool CanBookTrade {
         // Computed on every read from the current flags, so it always reflects the latest Update.
         // It raises no change notification of its own.
         get { return MarketTradingStatusCalculator.CanBookTradeWithPriceState(this); }
      }

      /// <summary>
      /// Whether the user can place an order at this price.
      /// </summary>
      public bool CanPlaceOrder {
         // Computed on every read from the current flags, like CanBookTrade.
         get { return MarketTradingStatusCalculator.CanPlaceOrderWithPriceState(this); }
      }

      // Update

      /// <summary>
      /// Update any changed values.
      /// </summary>
      public virtual void Update(MarketPriceStateDto update) {
         Indicative = update.Indicative;
         Fast = update.Fast;
         Wide = update.Wide;
         Stale = update.Stale;
         Misconfigured = update.Misconfigured;
         Unavailable = update.Unavailable;
      }

      /// <summary>
      /// Indicative
      /// </summary>
      public bool Indicative {
         get { return _indicative; }
         set {
            // Setting the same value raises nothing, so repeated identical updates stay silent.
            if (value == _indicative) {
               return;
            }
            // The field is stored before notifying so that handlers read the new value.
            _indicative = value;
            RaisePropertyChanged(() => Indicative);
            InvokeIndicativeChanged();
         }
      }

      public event EventHandler IndicativeChanged;

      private void InvokeIndicativeChanged() {
         // Copied to a local so that a subscriber removing itself between the null check and the
         // call cannot cause a call on null.
         var handler = IndicativeChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// Refresh rate is increased, expected to return to normal 
      /// </summary>
      public bool Fast {
         get { return _fast; }
         set {
            if (value == _fast) {
               return;
            }
            _fast = value;
            RaisePropertyChanged(() => Fast);
            InvokeFastChanged();
         }
      }

      public event EventHandler FastChanged;

      private void InvokeFastChanged() {
         var handler = FastChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// Spread between price tics is increased, price is unlikely to update on client.
      /// </summary>
      public bool Wide {
         get { return _wide; }
         set {
            if (value == _wide) {
               return;
            }
            _wide = value;
            RaisePropertyChanged(() => Wide);
            InvokeWideChanged();
         }
      }

      public event EventHandler WideChanged;

      private void InvokeWideChanged() {
         var handler = WideChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// No recent price updates have occurred
      /// </summary>
      public bool Stale {
         get { return _stale; }
         set {
            if (value == _stale) {
               return;
            }
            _stale = value;
            RaisePropertyChanged(() => Stale);
            InvokeStaleChanged();
         }
      }

      public event EventHandler StaleChanged;

      private void InvokeStaleChanged() {
         var handler = StaleChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The data is bust, there are no mids, spread is `undefined`.
      /// </summary>
      public bool Misconfigured {
         get { return _misconfigured; }
         set {
            if (value == _misconfigured) {
               return;
            }
            _misconfigured = value;
            RaisePropertyChanged(() => Misconfigured);
            InvokeMisconfiguredChanged();
         }
      }

      public event EventHandler MisconfiguredChanged;

      private void InvokeMisconfiguredChanged() {
         var handler = MisconfiguredChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// Definitely unavailable, should not see anymore streaming data for this price.
      /// </summary>
      public bool Unavailable {
         get { return _unavailable; }
         set {
            if (value == _unavailable) {
               return;
            }
            _unavailable = value;
            RaisePropertyChanged(() => Unavailable);
            InvokeUnavailableChanged();
         }
      }

      public event EventHandler UnavailableChanged;

      private void InvokeUnavailableChanged() {
         var handler = UnavailableChanged;
         if (handler != null) {
            handler(this, EventArgs.Empty);
         }
      }


      /// <summary>
      /// Arguments must follow the MarketPriceStateDto constructor's parameter order. All six are
      /// bool, so two swapped flags still compile.
      /// </summary>
      public MarketPriceStateDto ToDto() {
         var marketPriceStateDto = new MarketPriceStateDto(
             Indicative,
             Fast,
             Wide,
             Stale,
             Misconfigured,
             Unavailable);

         return marketPriceStateDto;
      }

      /// <summary>
      /// Equality rests on the six flags alone, not on subscribers or identity.
      /// </summary>
      public bool Equals(MarketPriceStateViewModel other) {
         if (ReferenceEquals(null, other)) {
            return false;
         }
         if (ReferenceEquals(this, other)) {
            return true;
         }
         return Indicative == other.Indicative
             && Fast == other.Fast
             && Wide == other.Wide
             && Stale == other.Stale
             && Misconfigured == other.Misconfigured
             && Unavailable == other.Unavailable;
      }

      public override bool Equals(object obj) {
         if (ReferenceEquals(null, obj)) {
            return false;
         }
         if (ReferenceEquals(this, obj)) {
            return true;
         }
         // An exact type match is required, so a subclass instance never equals a base instance
         // and Equals stays symmetric.
         if (obj.GetType() != GetType()) {
            return false;
         }
         return Equals((MarketPriceStateViewModel)obj);
      }

      /// <summary>
      /// The hash is built from the same flags as Equals, so it changes whenever Update changes a
      /// flag.
      /// </summary>
      public override int GetHashCode() {
         // Multiplication may overflow and wraps here instead of throwing. Booleans hash to 1 or
         // 0, so with Indicative and Fast both true the first step gives 1 * 397 ^ 1 = 396.
         unchecked {
            const int hashCodePrimeMultiplier = 397;
            var hashCode = Indicative.GetHashCode();
            hashCode = (hashCode * hashCodePrimeMultiplier) ^ Fast.GetHashCode();
            hashCode = (hashCode * hashCodePrimeMultiplier) ^ Wide.GetHashCode();
            hashCode = (hashCode * hashCodePrimeMultiplier) ^ Stale.GetHashCode();
            hashCode = (hashCode * hashCodePrimeMultiplier) ^ Misconfigured.GetHashCode();
            hashCode = (hashCode * hashCodePrimeMultiplier) ^ Unavailable.GetHashCode();
            return hashCode;
         }
      }
   }
}
