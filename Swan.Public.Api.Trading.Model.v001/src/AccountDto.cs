/*
 * Holds one account's id, name, list of trading accounts, UTC offset in minutes, language code and
 * currency id. The setters are private, so after construction only the internal Update can change
 * these values. Instances come from the public constructor, from any IAccountDto through the
 * copying constructor, or empty from the internal one. Equals compares every member and uses
 * Extensions.ListEquals for the trading accounts. EqualsExcludingChildren leaves that list out.
 */
using System;
using System.Collections.Generic;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001
{
	public class AccountDto : IAccountDto, IEquatable<AccountDto>
	{
		public int Id { get; private set; }

		public string Name { get; private set; }

		public IList<TradingAccountDto> TradingAccounts { get; private set; }

		public double UtcOffsetMinutes { get; private set; }

		public string PreferredLanguageCode { get; private set; }

		public int CurrencyId { get; private set; }

		/// <summary>
		/// Starts with zero ids, null strings and an empty list, so TradingAccounts is non-null on
		/// this path. The public constructor stores whatever list it is given, null included.
		/// </summary>
		internal AccountDto()
		{
			Id = 0;
			Name = null;
			TradingAccounts = new List<TradingAccountDto>();
			UtcOffsetMinutes = 0;
			PreferredLanguageCode = null;
			CurrencyId = 0;
		}
		
		internal AccountDto(IAccountDto dto) 
			: this(dto.Id, dto.Name, dto.TradingAccounts, dto.UtcOffsetMinutes, dto.PreferredLanguageCode, dto.CurrencyId)
		{}

		public AccountDto(int id, string name, IList<TradingAccountDto> tradingAccounts, double utcOffsetMinutes, string preferredLanguageCode, int currencyId)
		{
			this.Id = id;
			this.Name = name;
			this.TradingAccounts = tradingAccounts;
			this.UtcOffsetMinutes = utcOffsetMinutes;
			this.PreferredLanguageCode = preferredLanguageCode;
			this.CurrencyId = currencyId;
		}

		/// <summary>
		/// Overwrites every member from the argument. The list reference is assigned rather than
		/// copied, so afterwards both objects share the same TradingAccounts list. A null argument
		/// throws NullReferenceException.
		/// </summary>
		internal virtual void Update(AccountDto update)
		{
			this.Id = update.Id;
			this.Name = update.Name;
			this.TradingAccounts = update.TradingAccounts;
			this.UtcOffsetMinutes = update.UtcOffsetMinutes;
			this.PreferredLanguageCode = update.PreferredLanguageCode;
			this.CurrencyId = update.CurrencyId;
		}

		public bool EqualsExcludingChildren(AccountDto other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			return Id == other.Id
				&& string.Equals(Name, other.Name)
				&& UtcOffsetMinutes == other.UtcOffsetMinutes
				&& string.Equals(PreferredLanguageCode, other.PreferredLanguageCode)
				&& CurrencyId == other.CurrencyId;
		}

		public bool Equals(AccountDto other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			return Id == other.Id
				&& string.Equals(Name, other.Name)
				&& Extensions.ListEquals(TradingAccounts, other.TradingAccounts)
				&& UtcOffsetMinutes == other.UtcOffsetMinutes
				&& string.Equals(PreferredLanguageCode, other.PreferredLanguageCode)
				&& CurrencyId == other.CurrencyId;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// The exact type check means an instance of a derived class never equals a base
			// instance, even when the values match.
			if (obj.GetType() != GetType())
				return false;
			return Equals((AccountDto)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Each step multiplies by 397 and XORs in the next member, wrapping on overflow.
				// For example, Id 1 with a null Name gives 1*397 ^ 0 = 397.
				int hashCode = Id;
				hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
				// Only the list's count enters the hash, not its items, so accounts that differ
				// only in trading-account contents hash alike.
				hashCode = (hashCode * 397) ^ (TradingAccounts != null ? TradingAccounts.Count : 0);
				hashCode = (hashCode * 397) ^ UtcOffsetMinutes.GetHashCode();
				hashCode = (hashCode * 397) ^ (PreferredLanguageCode != null ? PreferredLanguageCode.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ CurrencyId;
				return hashCode;
			}
		}
	}
}
