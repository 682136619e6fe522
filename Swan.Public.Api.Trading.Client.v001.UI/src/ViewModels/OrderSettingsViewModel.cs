/*
 * Holds one order-settings flag read from an OrderSettingsDto and rebuilds a dto from it with
 * ToDto. The constructor and Update both assign through the property setter, which ignores
 * unchanged values and otherwise raises property-changed and then
 * AllowMultipleClosingOrdersChanged. Equality and hashing use only that flag.
 */
using System;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class OrderSettingsViewModel : ViewModel, IUpdatableViewModel<OrderSettingsDto>, IEquatable<OrderSettingsViewModel>
    {
        private bool _allowMultipleClosingOrders;

        public OrderSettingsViewModel(OrderSettingsDto orderSettings)
        {
            // The field starts false, so a dto carrying true fires both notifications here, before
            // outside code can subscribe; false fires nothing.
            Update(orderSettings);
        }

        public virtual void Update(OrderSettingsDto update)
        {
            AllowMultipleClosingOrders = update.AllowMultipleClosingOrders;
        }

        public bool AllowMultipleClosingOrders
        {
            get { return _allowMultipleClosingOrders; }
            set
            {
                if (value == _allowMultipleClosingOrders)
                    return;

                _allowMultipleClosingOrders = value;

                RaisePropertyChanged(() => AllowMultipleClosingOrders);

                InvokeAllowMultipleClosingOrdersChanged();
            }
        }

        public event EventHandler AllowMultipleClosingOrdersChanged;

        private void InvokeAllowMultipleClosingOrdersChanged()
        {
            // The local copy keeps the null check and the call on the same delegate if a handler
            // unsubscribes between them.
            var handler = AllowMultipleClosingOrdersChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public OrderSettingsDto ToDto() => new OrderSettingsDto(AllowMultipleClosingOrders);

        #region Equality

        public bool Equals(OrderSettingsViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return AllowMultipleClosingOrders == other.AllowMultipleClosingOrders;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Comparing runtime types makes a subclass instance unequal to this type even with the
            // same flag.
            if (obj.GetType() != GetType()) return false;
            return Equals((OrderSettingsViewModel)obj);
        }

        public override int GetHashCode() => AllowMultipleClosingOrders.GetHashCode();

        #endregion

    }
}
