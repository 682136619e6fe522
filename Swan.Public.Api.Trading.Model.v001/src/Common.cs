using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>[Data Transfer Object]</summary>
    /// <remarks>Represents the general configuration of the dealing system and the available currencies.</remarks>
    public class ConfigurationDto : Swan.Public.Api.Trading.Model.v001.Interfaces.IConfigurationDto, IEquatable<ConfigurationDto>
    {
        #region Properties
        /// <summary>
        /// Indicates whether the Away and UK Securitising platforms must take the currency of each CFD market from the market’s base currency rather than its quote currency, as defined in the MarketUpdate event.
        /// </summary>
        public bool ForceMarketBaseCurrencyForCfds { get; private set; }
        /// <summary>
        /// Maps currency ID (as returned by Reference Data) onto Currency information.
        /// </summary>
        public IDictionary<int, Swan.Public.Api.Trading.Model.v001.CurrencyDto> Currencies { get; private set; }
        /// <summary>
        /// Indicates whether charting functionality is available.
        /// </summary>
        public bool ChartsAvailable { get; private set; }
        /// <summary>
        /// The language codes supported by the dealing system.
        /// </summary>
        public IList<string> AvailableLanguageCodes { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The dictionary and the list start empty rather than null; both flags start false.
        /// </summary>
        internal ConfigurationDto()
        {
            ForceMarketBaseCurrencyForCfds = default(bool);
            Currencies = new Dictionary<int, Swan.Public.Api.Trading.Model.v001.CurrencyDto>();
            ChartsAvailable = default(bool);
            AvailableLanguageCodes = new List<string>();
        }
        /// <summary>
        /// Copies from the interface. The dictionary and list references are stored as they are,
        /// without being copied.
        /// </summary>
        internal ConfigurationDto(Swan.Public.Api.Trading.Model.v001.Interfaces.IConfigurationDto dto) : this(dto.ForceMarketBaseCurrencyForCfds, dto.Currencies, dto.ChartsAvailable, dto.AvailableLanguageCodes) { }
        #endregion

        /// <summary>Initialises a new instance of the <see cref="ConfigurationDto" /> class.</summary>
        /// <param name="forceMarketBaseCurrencyForCfds"></param>
        /// <param name="currencies"></param>
        /// <param name="chartsAvailable"></param>
        /// <param name="availableLanguageCodes"></param>
        public ConfigurationDto(bool forceMarketBaseCurrencyForCfds, IDictionary<int, Swan.Public.Api.Trading.Model.v001.CurrencyDto> currencies, bool chartsAvailable, IList<string> availableLanguageCodes)
        {
            // The values are stored as given; a null dictionary or null list is not rejected here.
            ForceMarketBaseCurrencyForCfds = forceMarketBaseCurrencyForCfds;
            Currencies = currencies;
            ChartsAvailable = chartsAvailable;
            AvailableLanguageCodes = availableLanguageCodes;
        }

        /// <summary>
        /// Takes the other instance's dictionary and list by reference, so both instances share
        /// them afterwards. The update argument must not be null.
        /// </summary>
        internal virtual void Update(ConfigurationDto update)
        {
            ForceMarketBaseCurrencyForCfds = update.ForceMarketBaseCurrencyForCfds;
            Currencies = update.Currencies;
            ChartsAvailable = update.ChartsAvailable;
            AvailableLanguageCodes = update.AvailableLanguageCodes;
        }

        #region Equality members
        /// <summary>Determines whether the specified ConfigurationDto is equal to this instance, optionally excluding Children.</summary>
        /// <param name="other">The ConfigurationDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified ConfigurationDto is equal to this instance excluding Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool EqualsExcludingChildren(ConfigurationDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Only the two flags are compared. Currencies and AvailableLanguageCodes are left out.
            return ForceMarketBaseCurrencyForCfds == other.ForceMarketBaseCurrencyForCfds 
                && ChartsAvailable == other.ChartsAvailable;
        }

        /// <summary>Determines whether the specified ConfigurationDto is equal to this instance, including Children.</summary>
        /// <param name="other">The ConfigurationDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified ConfigurationDto is equal to this instance including Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ConfigurationDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Currencies is compared with DictionaryEquals and the language codes with ListEquals,
            // both from Swan.CodeGeneration.Bcl. Each is called on this instance's collection.
            return ForceMarketBaseCurrencyForCfds == other.ForceMarketBaseCurrencyForCfds 
                && Currencies.DictionaryEquals(other.Currencies) 
                && ChartsAvailable == other.ChartsAvailable 
                && AvailableLanguageCodes.ListEquals(other.AvailableLanguageCodes);
        }
        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null returns false and the same reference returns true.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match before the cast.
            if (obj.GetType() != GetType()) return false;
            return Equals((ConfigurationDto)obj);
        }

        /// <summary>Hashes computed from the fields of an object.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Overflow is intended here and wraps instead of throwing.
            unchecked
            {
                // Worked example: with both flags true, an empty map hashing to h, and a list
                // hashing to k, the value is ((((1 * 397) ^ h) * 397) ^ 1) * 397 ^ k.
                var hashCode = ForceMarketBaseCurrencyForCfds.GetHashCode();
                // The dictionary contributes only its count, which dictionaries equal under
                // DictionaryEquals share.
                hashCode = (hashCode * 397) ^ (Currencies != null ? Currencies.Count : 0);
                hashCode = (hashCode * 397) ^ ChartsAvailable.GetHashCode();
                hashCode = (hashCode * 397) ^ (AvailableLanguageCodes != null ? AvailableLanguageCodes.Count : 0);
                return hashCode;
            }
        }
        #endregion
    }
    /// <summary>[Data Transfer Object]</summary>
    /// <remarks>Represents information about a currency available on the dealing system.</remarks>
    public class CurrencyDto : Swan.Public.Api.Trading.Model.v001.Interfaces.ICurrencyDto, IEquatable<CurrencyDto>
    {
        #region Properties
        /// <summary>
        /// The numeric ID of the currency, as returned in other DTOs such as Account.
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// The currency’s code, as defined by ISO 4217.
        /// </summary>
        public string IsoCode { get; private set; }
        /// <summary>
        /// The currency symbol, e.g. ‘$’ for US dollars.
        /// </summary>
        public string Symbol { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// All three fields start at their defaults, so IsoCode and Symbol start as null.
        /// </summary>
        internal CurrencyDto()
        {
            Id = default(int);
            IsoCode = default(string);
            Symbol = default(string);
        }
        /// <summary>
        /// Copies Id, IsoCode and Symbol from the interface.
        /// </summary>
        internal CurrencyDto(Swan.Public.Api.Trading.Model.v001.Interfaces.ICurrencyDto dto) : this(dto.Id, dto.IsoCode, dto.Symbol) { }
        #endregion

        /// <summary>Initialises a new instance of the <see cref="CurrencyDto" /> class.</summary>
        /// <param name="id"></param>
        /// <param name="isoCode"></param>
        /// <param name="symbol"></param>
        public CurrencyDto(int id, string isoCode, string symbol)
        {
            // The values are stored as given, with no check that IsoCode is a valid code.
            Id = id;
            IsoCode = isoCode;
            Symbol = symbol;
        }

        /// <summary>
        /// Overwrites all three fields. The update argument must not be null.
        /// </summary>
        internal virtual void Update(CurrencyDto update)
        {
            Id = update.Id;
            IsoCode = update.IsoCode;
            Symbol = update.Symbol;
        }

        #region Equality members
        /// <summary>Determines whether the specified CurrencyDto is equal to this instance, optionally excluding Children.</summary>
        /// <param name="other">The CurrencyDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified CurrencyDto is equal to this instance excluding Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool EqualsExcludingChildren(CurrencyDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The strings are compared with the ordinal string.Equals, so "usd" and "USD" differ,
            // and two null strings are equal.
            return Id == other.Id 
                && string.Equals(IsoCode, other.IsoCode) 
                && string.Equals(Symbol, other.Symbol);
        }

        /// <summary>Determines whether the specified CurrencyDto is equal to this instance, including Children.</summary>
        /// <param name="other">The CurrencyDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified CurrencyDto is equal to this instance including Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(CurrencyDto other)
        {
            // Same fields as EqualsExcludingChildren, because CurrencyDto has no children.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id 
                && string.Equals(IsoCode, other.IsoCode) 
                && string.Equals(Symbol, other.Symbol);
        }
        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null returns false and the same reference returns true.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match before the cast.
            if (obj.GetType() != GetType()) return false;
            return Equals((CurrencyDto)obj);
        }

        /// <summary>Hashes computed from the fields of an object.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Overflow is intended here and wraps instead of throwing.
            unchecked
            {
                // Worked example: Id 1 with both strings null gives (1 * 397) ^ 0 = 397, then (397
                // * 397) ^ 0 = 157609.
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (IsoCode != null ? IsoCode.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Symbol != null ? Symbol.GetHashCode() : 0);
                return hashCode;
            }
        }
        #endregion
    }
    /// <summary>[Data Transfer Object]</summary>
    /// <remarks>Represents an account operator band</remarks>
    public class FinancialProfileBandDto : Swan.Public.Api.Trading.Model.v001.Interfaces.IFinancialProfileBandDto, IEquatable<FinancialProfileBandDto>
    {
        #region Properties
        /// <summary>Unique identifier of a financial profile band</summary>
        public int Id { get; private set; }
        /// <summary>The lower limit value of the band</summary>
        public int LowerLimit { get; private set; }
        /// <summary>The percentage rate your client will receive on net losses</summary>
        public decimal AccountOperatorPercentage { get; private set; }
        /// <summary>The edge on the queen bullet or if percentage is selected this is the maximum edge</summary>
        public decimal Amount { get; private set; }
        /// <summary>Was the status is active on this band</summary>
        public bool Active { get; private set; }
        /// <summary>Specifies the unit measurement to be used for the “bullet” (SpreadBet) or minimum trade size (ContractsForDifference)</summary>
        public Swan.Public.Api.Trading.Model.v001.UnitType UnitType { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Every field starts at its default, including UnitType, which starts at the enum's zero
        /// value.
        /// </summary>
        internal FinancialProfileBandDto()
        {
            Id = default(int);
            LowerLimit = default(int);
            AccountOperatorPercentage = default(decimal);
            Amount = default(decimal);
            Active = default(bool);
            UnitType = default(Swan.Public.Api.Trading.Model.v001.UnitType);
        }
        /// <summary>
        /// Copies all six values from the interface.
        /// </summary>
        internal FinancialProfileBandDto(Swan.Public.Api.Trading.Model.v001.Interfaces.IFinancialProfileBandDto dto) : this(dto.Id, dto.LowerLimit, dto.AccountOperatorPercentage, dto.Amount, dto.Active, dto.UnitType) { }
        #endregion

        /// <summary>Initialises a new instance of the <see cref="FinancialProfileBandDto" /> class.</summary>
        /// <param name="id">Unique identifier of a financial profile band</param>
        /// <param name="lowerLimit">The lower limit value of the band</param>
        /// <param name="accountOperatorPercentage">The percentage rate your client will receive on net losses</param>
        /// <param name="amount">The edge on the queen bullet or if percentage is selected this is the maximum edge</param>
        /// <param name="active">Was the status is active on this band</param>
        /// <param name="unitType">Specifies the unit measurement to be used for the “bullet” (SpreadBet) or minimum trade size (ContractsForDifference)</param>
        public FinancialProfileBandDto(int id, int lowerLimit, decimal accountOperatorPercentage, decimal amount, bool active, Swan.Public.Api.Trading.Model.v001.UnitType unitType)
        {
            // The values are stored as given. No check is made that LowerLimit is non-negative or
            // that the percentage lies in any range.
            Id = id;
            LowerLimit = lowerLimit;
            AccountOperatorPercentage = accountOperatorPercentage;
            Amount = amount;
            Active = active;
            UnitType = unitType;
        }

        /// <summary>
        /// Overwrites all six fields. The update argument must not be null.
        /// </summary>
        internal virtual void Update(FinancialProfileBandDto update)
        {
            Id = update.Id;
            LowerLimit = update.LowerLimit;
            AccountOperatorPercentage = update.AccountOperatorPercentage;
            Amount = update.Amount;
            Active = update.Active;
            UnitType = update.UnitType;
        }

        #region Equality members
        /// <summary>Determines whether the specified FinancialProfileBandDto is equal to this instance, optionally excluding Children.</summary>
        /// <param name="other">The FinancialProfileBandDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified FinancialProfileBandDto is equal to this instance excluding Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool EqualsExcludingChildren(FinancialProfileBandDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Decimals are compared by value, so 5m and 5.00m are equal here.
            return Id == other.Id 
                && LowerLimit == other.LowerLimit 
                && AccountOperatorPercentage == other.AccountOperatorPercentage 
                && Amount == other.Amount 
                && Active == other.Active 
                && UnitType == other.UnitType;
        }

        /// <summary>Determines whether the specified FinancialProfileBandDto is equal to this instance, including Children.</summary>
        /// <param name="other">The FinancialProfileBandDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified FinancialProfileBandDto is equal to this instance including Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FinancialProfileBandDto other)
        {
            // Same fields as EqualsExcludingChildren, because a band has no children.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id 
                && LowerLimit == other.LowerLimit 
                && AccountOperatorPercentage == other.AccountOperatorPercentage 
                && Amount == other.Amount 
                && Active == other.Active 
                && UnitType == other.UnitType;
        }
        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null returns false and the same reference returns true.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match before the cast.
            if (obj.GetType() != GetType()) return false;
            return Equals((FinancialProfileBandDto)obj);
        }

        /// <summary>Hashes computed from the fields of an object.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Overflow is intended here and wraps instead of throwing.
            unchecked
            {
                // Worked example: Id 2 with LowerLimit 0 gives (2 * 397) ^ 0 = 794 after two
                // steps.
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ LowerLimit;
                hashCode = (hashCode * 397) ^ AccountOperatorPercentage.GetHashCode();
                hashCode = (hashCode * 397) ^ Amount.GetHashCode();
                hashCode = (hashCode * 397) ^ Active.GetHashCode();
                // UnitType adds its underlying enum integer.
                hashCode = (hashCode * 397) ^ (int)UnitType;
                return hashCode;
            }
        }
        #endregion
    }
    /// <summary>[Data Transfer Object]</summary>
    /// <remarks>Represents a financial profile</remarks>
    public class FinancialProfileDto : Swan.Public.Api.Trading.Model.v001.Interfaces.IFinancialProfileDto, IEquatable<FinancialProfileDto>
    {
        #region Properties
        /// <summary>The market ID which the profile is assignable to</summary>
        public IList<int> MarketIDs { get; private set; }
        /// <summary>A profile band</summary>
        public IList<Swan.Public.Api.Trading.Model.v001.FinancialProfileBandDto> Bands { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Both lists start empty rather than null.
        /// </summary>
        internal FinancialProfileDto()
        {
            MarketIDs = new List<int>();
            Bands = new List<Swan.Public.Api.Trading.Model.v001.FinancialProfileBandDto>();
        }
        /// <summary>
        /// Copies from the interface. Both list references are stored as they are, without being
        /// copied.
        /// </summary>
        internal FinancialProfileDto(Swan.Public.Api.Trading.Model.v001.Interfaces.IFinancialProfileDto dto) : this(dto.MarketIDs, dto.Bands) { }
        #endregion

        /// <summary>Initialises a new instance of the <see cref="FinancialProfileDto" /> class.</summary>
        /// <param name="marketIDs">The market ID which the profile is assignable to</param>
        /// <param name="bands">A profile band</param>
        public FinancialProfileDto(IList<int> marketIDs, IList<Swan.Public.Api.Trading.Model.v001.FinancialProfileBandDto> bands)
        {
            // The values are stored as given; a null list is not rejected here.
            MarketIDs = marketIDs;
            Bands = bands;
        }

        /// <summary>
        /// Takes both lists by reference, so the two instances share them afterwards. The update
        /// argument must not be null.
        /// </summary>
        internal virtual void Update(FinancialProfileDto update)
        {
            MarketIDs = update.MarketIDs;
            Bands = update.Bands;
        }

        #region Equality members
        /// <summary>Determines whether the specified FinancialProfileDto is equal to this instance, optionally excluding Children.</summary>
        /// <param name="other">The FinancialProfileDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified FinancialProfileDto is equal to this instance excluding Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool EqualsExcludingChildren(FinancialProfileDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return false;
        }

        /// <summary>Determines whether the specified FinancialProfileDto is equal to this instance, including Children.</summary>
        /// <param name="other">The FinancialProfileDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified FinancialProfileDto is equal to this instance including Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FinancialProfileDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Both lists are compared with ListEquals, called on this instance's lists. Bands
            // compares each FinancialProfileBandDto through its own equality.
            return MarketIDs.ListEquals(other.MarketIDs) 
                && Bands.ListEquals(other.Bands);
        }
        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null returns false and the same reference returns true.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match before the cast.
            if (obj.GetType() != GetType()) return false;
            return Equals((FinancialProfileDto)obj);
        }

        /// <summary>Hashes computed from the fields of an object.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Overflow is intended here and wraps instead of throwing. Null lists contribute 0.
            unchecked
            {
                // The hash comes from the lists' item counts, which lists equal under ListEquals
                // share.
                var hashCode = (MarketIDs != null ? MarketIDs.Count : 0);
                hashCode = (hashCode * 397) ^ (Bands != null ? Bands.Count : 0);
                return hashCode;
            }
        }
        #endregion
    }
    /// <summary>[Data Transfer Object]</summary>
    /// <remarks>Includes a default financial profile and any existing financial profiles assigned to this account</remarks>
    public class FinancialProfilesCollectionDto : Swan.Public.Api.Trading.Model.v001.Interfaces.IFinancialProfilesCollectionDto, IEquatable<FinancialProfilesCollectionDto>
    {
        #region Properties
        /// <summary>A default financial profile</summary>
        public Swan.Public.Api.Trading.Model.v001.FinancialProfileDto DefaultProfile { get; private set; }
        /// <summary>Any profiles currently assigned to the account</summary>
        public IList<Swan.Public.Api.Trading.Model.v001.FinancialProfileDto> MarketProfiles { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// DefaultProfile starts as a new empty profile, and MarketProfiles starts as an empty
        /// list.
        /// </summary>
        internal FinancialProfilesCollectionDto()
        {
            DefaultProfile = new Swan.Public.Api.Trading.Model.v001.FinancialProfileDto();
            MarketProfiles = new List<Swan.Public.Api.Trading.Model.v001.FinancialProfileDto>();
        }
        /// <summary>
        /// Copies from the interface. DefaultProfile and the list are stored as the same references
        /// the interface returns.
        /// </summary>
        internal FinancialProfilesCollectionDto(Swan.Public.Api.Trading.Model.v001.Interfaces.IFinancialProfilesCollectionDto dto) : this(dto.DefaultProfile, dto.MarketProfiles) { }
        #endregion

        /// <summary>Initialises a new instance of the <see cref="FinancialProfilesCollectionDto" /> class.</summary>
        /// <param name="defaultProfile">A default financial profile</param>
        /// <param name="marketProfiles">Any profiles currently assigned to the account</param>
        public FinancialProfilesCollectionDto(Swan.Public.Api.Trading.Model.v001.FinancialProfileDto defaultProfile, IList<Swan.Public.Api.Trading.Model.v001.FinancialProfileDto> marketProfiles)
        {
            // The values are stored as given, with no null checks.
            DefaultProfile = defaultProfile;
            MarketProfiles = marketProfiles;
        }

        /// <summary>
        /// The update argument must not be null, because both lines read from it.
        /// </summary>
        internal virtual void Update(FinancialProfilesCollectionDto update)
        {
            // DefaultProfile is updated in place through its own Update, which copies in the other
            // profile's list references. This line needs this instance's DefaultProfile to be
            // non-null.
            DefaultProfile.Update(update.DefaultProfile);
            // MarketProfiles is taken by reference, so the two instances share one list
            // afterwards.
            MarketProfiles = update.MarketProfiles;
        }

        #region Equality members
        /// <summary>Determines whether the specified FinancialProfilesCollectionDto is equal to this instance, optionally excluding Children.</summary>
        /// <param name="other">The FinancialProfilesCollectionDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified FinancialProfilesCollectionDto is equal to this instance excluding Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool EqualsExcludingChildren(FinancialProfilesCollectionDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return false;
        }

        /// <summary>Determines whether the specified FinancialProfilesCollectionDto is equal to this instance, including Children.</summary>
        /// <param name="other">The FinancialProfilesCollectionDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified FinancialProfilesCollectionDto is equal to this instance including Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FinancialProfilesCollectionDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // DefaultProfile goes through the static object.Equals, so null on both sides counts
            // as equal. MarketProfiles is compared with ListEquals on this instance's list.
            return Equals(DefaultProfile, other.DefaultProfile) 
                && MarketProfiles.ListEquals(other.MarketProfiles);
        }
        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null returns false and the same reference returns true.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match before the cast.
            if (obj.GetType() != GetType()) return false;
            return Equals((FinancialProfilesCollectionDto)obj);
        }

        /// <summary>Hashes computed from the fields of an object.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Overflow is intended here and wraps instead of throwing. Null members contribute 0.
            unchecked
            {
                var hashCode = (DefaultProfile != null ? DefaultProfile.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MarketProfiles != null ? MarketProfiles.Count : 0);
                return hashCode;
            }
        }
        #endregion
    }
    /// <summary>[Data Transfer Object]</summary>
    /// <remarks>Stores the settings for how to handle limited risk trading at this account</remarks>
    public class LimitedRiskSettingsDto : Swan.Public.Api.Trading.Model.v001.Interfaces.ILimitedRiskSettingsDto, IEquatable<LimitedRiskSettingsDto>
    {
        #region Properties
        /// <summary>The StopType LimitedRiskType determines the options the client has for opening Stops on those markets</summary>
        public Swan.Public.Api.Trading.Model.v001.LimitedRiskType LimitedRiskType { get; private set; }
        /// <summary>The chosen method by which the client is charged for guaranteed orders</summary>
        public Swan.Public.Api.Trading.Model.v001.GuaranteedOrderChargeMethod GuaranteedOrderChargeMethod { get; private set; }
        /// <summary>The setting for whether a client can have automatic stop loss orders applied to open Trades</summary>
        public bool AutoOrdersEnabled { get; private set; }
        /// <summary>Whether guaranteed OCO stop loss orders should be margined as one guaranteed stop for the higher guaranteed order charge</summary>
        public bool FullOrderMargining { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// LimitedRiskType starts as Optional and GuaranteedOrderChargeMethod as Posting; both
        /// flags start false.
        /// </summary>
        internal LimitedRiskSettingsDto()
        {
            LimitedRiskType = Swan.Public.Api.Trading.Model.v001.LimitedRiskType.Optional;
            GuaranteedOrderChargeMethod = Swan.Public.Api.Trading.Model.v001.GuaranteedOrderChargeMethod.Posting;
            AutoOrdersEnabled = default(bool);
            FullOrderMargining = default(bool);
        }
        /// <summary>
        /// Copies all four settings from the interface.
        /// </summary>
        internal LimitedRiskSettingsDto(Swan.Public.Api.Trading.Model.v001.Interfaces.ILimitedRiskSettingsDto dto) : this(dto.LimitedRiskType, dto.GuaranteedOrderChargeMethod, dto.AutoOrdersEnabled, dto.FullOrderMargining) { }
        #endregion

        /// <summary>Initialises a new instance of the <see cref="LimitedRiskSettingsDto" /> class.</summary>
        /// <param name="limitedRiskType">The StopType LimitedRiskType determines the options the client has for opening Stops on those markets</param>
        /// <param name="guaranteedOrderChargeMethod">The chosen method by which the client is charged for guaranteed orders</param>
        /// <param name="autoOrdersEnabled">The setting for whether a client can have automatic stop loss orders applied to open Trades</param>
        /// <param name="fullOrderMargining">Whether guaranteed OCO stop loss orders should be margined as one guaranteed stop for the higher guaranteed order charge</param>
        public LimitedRiskSettingsDto(Swan.Public.Api.Trading.Model.v001.LimitedRiskType limitedRiskType, Swan.Public.Api.Trading.Model.v001.GuaranteedOrderChargeMethod guaranteedOrderChargeMethod, bool autoOrdersEnabled, bool fullOrderMargining)
        {
            // The values are stored as given, with no check that the enum values are defined.
            LimitedRiskType = limitedRiskType;
            GuaranteedOrderChargeMethod = guaranteedOrderChargeMethod;
            AutoOrdersEnabled = autoOrdersEnabled;
            FullOrderMargining = fullOrderMargining;
        }

        /// <summary>
        /// Overwrites all four settings. The update argument must not be null.
        /// </summary>
        internal virtual void Update(LimitedRiskSettingsDto update)
        {
            LimitedRiskType = update.LimitedRiskType;
            GuaranteedOrderChargeMethod = update.GuaranteedOrderChargeMethod;
            AutoOrdersEnabled = update.AutoOrdersEnabled;
            FullOrderMargining = update.FullOrderMargining;
        }

        #region Equality members
        /// <summary>Determines whether the specified LimitedRiskSettingsDto is equal to this instance, optionally excluding Children.</summary>
        /// <param name="other">The LimitedRiskSettingsDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified LimitedRiskSettingsDto is equal to this instance excluding Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool EqualsExcludingChildren(LimitedRiskSettingsDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares all four fields; this type has no children.
            return LimitedRiskType == other.LimitedRiskType 
                && GuaranteedOrderChargeMethod == other.GuaranteedOrderChargeMethod 
                && AutoOrdersEnabled == other.AutoOrdersEnabled 
                && FullOrderMargining == other.FullOrderMargining;
        }

        /// <summary>Determines whether the specified LimitedRiskSettingsDto is equal to this instance, including Children.</summary>
        /// <param name="other">The LimitedRiskSettingsDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified LimitedRiskSettingsDto is equal to this instance including Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(LimitedRiskSettingsDto other)
        {
            // Same fields as EqualsExcludingChildren.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return LimitedRiskType == other.LimitedRiskType 
                && GuaranteedOrderChargeMethod == other.GuaranteedOrderChargeMethod 
                && AutoOrdersEnabled == other.AutoOrdersEnabled 
                && FullOrderMargining == other.FullOrderMargining;
        }
        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null returns false and the same reference returns true.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match before the cast.
            if (obj.GetType() != GetType()) return false;
            return Equals((LimitedRiskSettingsDto)obj);
        }

        /// <summary>Hashes computed from the fields of an object.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Overflow is intended here and wraps instead of throwing.
            unchecked
            {
                // Worked example: enum values 0 and 1 with both flags false give ((0 * 397) ^ 1) =
                // 1, then 397, then 157609.
                var hashCode = (int)LimitedRiskType;
                hashCode = (hashCode * 397) ^ (int)GuaranteedOrderChargeMethod;
                hashCode = (hashCode * 397) ^ AutoOrdersEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ FullOrderMargining.GetHashCode();
                return hashCode;
            }
        }
        #endregion
    }
}
