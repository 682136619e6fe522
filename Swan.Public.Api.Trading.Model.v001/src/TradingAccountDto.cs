using System;
using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001.Interfaces;
using Bcl = Swan.CodeGeneration.Bcl;

#pragma warning disable 0659

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Mutable account DTO. Update rewrites it in place, and Equals compares the child lists and
    /// settings as well as the scalar fields.
    /// </summary>
    public class TradingAccountDto : ITradingAccountDto, IEquatable<TradingAccountDto>
    {
        public int Id { get; private set; }

        public int AccountId { get; private set; }

        public ProductType AccountType { get; private set; }

        public IList<CurrencyDto> Currencies { get; private set; }

        public OrderSettingsDto OrderSettings { get; private set; }

        public LimitedRiskSettingsDto LimitedRiskSettings { get; private set; }

        /// <summary>
        /// Child settings start as empty objects, not null, because Update calls their own Update
        /// and needs an existing instance.
        /// </summary>
        internal TradingAccountDto()
        {
            Id = 0;
            AccountId = 0;
            AccountType = default(ProductType);
            Currencies = new List<CurrencyDto>();
            OrderSettings = new OrderSettingsDto();
            LimitedRiskSettings = new LimitedRiskSettingsDto();
        }

        /// <summary>
        /// The copy shares the source's Currencies list and settings objects rather than cloning
        /// them.
        /// </summary>
        internal TradingAccountDto(ITradingAccountDto dto)
            : this(dto.Id, dto.AccountId, dto.AccountType, dto.Currencies, dto.OrderSettings, dto.LimitedRiskSettings)
        {
        }

        public TradingAccountDto(int id, int accountId, ProductType accountType, IList<CurrencyDto> currencies, OrderSettingsDto orderSettings, LimitedRiskSettingsDto limitedRiskSettings)
        {
            Id = id;
            AccountId = accountId;
            AccountType = accountType;
            Currencies = currencies;
            OrderSettings = orderSettings;
            LimitedRiskSettings = limitedRiskSettings;
        }

        /// <summary>
        /// Currencies is replaced by reference. The settings objects are updated in place, so
        /// anyone holding the old OrderSettings or LimitedRiskSettings sees the new values.
        /// </summary>
        internal virtual void Update(TradingAccountDto update)
        {
            Id = update.Id;
            AccountId = update.AccountId;
            AccountType = update.AccountType;
            Currencies = update.Currencies;
            OrderSettings.Update(update.OrderSettings);
            LimitedRiskSettings.Update(update.LimitedRiskSettings);
        }

        /// <summary>
        /// Only Id, AccountId and AccountType are compared. Currencies and both settings objects
        /// are ignored.
        /// </summary>
        public bool EqualsExcludingChildren(TradingAccountDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id && AccountId == other.AccountId && AccountType == other.AccountType;
        }

        public bool Equals(TradingAccountDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id && AccountId == other.AccountId && AccountType == other.AccountType && Bcl.Extensions.ListEquals(Currencies, other.Currencies) && Equals(OrderSettings, other.OrderSettings) && Equals(LimitedRiskSettings, other.LimitedRiskSettings);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a derived instance never equals a base one.
            if (obj.GetType() != GetType()) return false;
            return Equals((TradingAccountDto)obj);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow. unchecked makes it wrap instead of throwing in a
            // checked build.
            unchecked
            {
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ AccountId;
                hashCode = (hashCode * 397) ^ (int)AccountType;
                hashCode = (hashCode * 397) ^ (Currencies != null ? Currencies.Count : 0);
                hashCode = (hashCode * 397) ^ (OrderSettings != null ? OrderSettings.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (LimitedRiskSettings != null ? LimitedRiskSettings.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
