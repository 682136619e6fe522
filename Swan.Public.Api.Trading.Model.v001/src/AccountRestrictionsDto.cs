using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// The trading restrictions of the logged-in account, sent with the login response.
    /// </summary>
    internal class AccountRestrictionsDto : IAccountRestrictionsDto, IEquatable<AccountRestrictionsDto>
    {
        public bool CanTrade { get; private set; }

        public bool CanPlaceOrder { get; private set; }

        internal AccountRestrictionsDto()
        {
        }

        public AccountRestrictionsDto(bool canTrade, bool canPlaceOrder)
        {
            CanTrade = canTrade;
            CanPlaceOrder = canPlaceOrder;
        }

        /// <summary>
        /// Overwrites both flags in place, so every holder of this instance sees the new values.
        /// update must not be null.
        /// </summary>
        internal virtual void Update(AccountRestrictionsDto update)
        {
            CanTrade = update.CanTrade;
            CanPlaceOrder = update.CanPlaceOrder;
        }

        public bool Equals(AccountRestrictionsDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return CanTrade == other.CanTrade && CanPlaceOrder == other.CanPlaceOrder;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, so a subclass instance never equals a base instance even when both
            // flags agree.
            if (obj.GetType() != GetType()) return false;
            return Equals((AccountRestrictionsDto)obj);
        }

        /// <summary>
        /// A bool hashes to 1 or 0, so the four combinations stay distinct: true/true 396,
        /// true/false 397, false/true 1, false/false 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (CanTrade.GetHashCode() * 397) ^ CanPlaceOrder.GetHashCode();
            }
        }
    }
}
