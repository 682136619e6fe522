using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// The order settings of a trading account.
    /// </summary>
    public class OrderSettingsDto : IOrderSettingsDto, IEquatable<OrderSettingsDto>
    {
        public bool AllowMultipleClosingOrders { get; private set; }

        /// <summary>
        /// AllowMultipleClosingOrders stays false until Update sets it.
        /// </summary>
        internal OrderSettingsDto()
        {
        }

        public OrderSettingsDto(bool allowMultipleClosingOrders)
        {
            AllowMultipleClosingOrders = allowMultipleClosingOrders;
        }

        /// <summary>
        /// update must not be null.
        /// </summary>
        internal virtual void Update(OrderSettingsDto update)
        {
            AllowMultipleClosingOrders = update.AllowMultipleClosingOrders;
        }

        public bool Equals(OrderSettingsDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return AllowMultipleClosingOrders == other.AllowMultipleClosingOrders;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((OrderSettingsDto)obj);
        }

        public override int GetHashCode()
        {
            // The hash follows the one field that Equals compares, so equal instances hash alike.
            return AllowMultipleClosingOrders.GetHashCode();
        }
    }
}
