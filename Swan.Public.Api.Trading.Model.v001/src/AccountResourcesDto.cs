/*
 * Holds a snapshot of an account's money figures, keyed by client account id. The figures are cash
 * balance, open profit and loss, net equity, margin requirement, available balance, credit, waived
 * deposit and total position. Values come from the public constructor, from any
 * IAccountResourcesDto through the copying constructor, or as all zeros from the internal one.
 * Only the internal Update changes them afterwards. The figures are stored as given, and none is
 * computed from another here. Equality, the children-excluding variant and hashing all cover the
 * same nine members.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001
{
	public class AccountResourcesDto : IAccountResourcesDto, IEquatable<AccountResourcesDto>
	{
		public int ClientAccountId { get; private set; }

		public decimal CashBalance { get; private set; }

		public decimal OpenPnl { get; private set; }

		public decimal NetEquity { get; private set; }

		public decimal MarginRequirement { get; private set; }

		public decimal AvailableBalance { get; private set; }

		public decimal Credit { get; private set; }

		public decimal WaivedDeposit { get; private set; }

		public decimal TotalPosition { get; private set; }

		/// <summary>
		/// All nine members start at zero, so any two empty instances are equal and hash alike.
		/// </summary>
		internal AccountResourcesDto()
		{
			ClientAccountId = 0;
			CashBalance = 0;
			OpenPnl = 0;
			NetEquity = 0;
			MarginRequirement = 0;
			AvailableBalance = 0;
			Credit = 0;
			WaivedDeposit = 0;
			TotalPosition = 0;
		}
		
		internal AccountResourcesDto(IAccountResourcesDto dto) 
			: this(dto.ClientAccountId, dto.CashBalance, dto.OpenPnl, dto.NetEquity, dto.MarginRequirement, dto.AvailableBalance, dto.Credit, dto.WaivedDeposit, dto.TotalPosition)
		{}

		public AccountResourcesDto(int clientAccountId, decimal cashBalance, decimal openPnl, decimal netEquity, decimal marginRequirement, decimal availableBalance, decimal credit, decimal waivedDeposit, decimal totalPosition)
		{
			this.ClientAccountId = clientAccountId;
			this.CashBalance = cashBalance;
			this.OpenPnl = openPnl;
			this.NetEquity = netEquity;
			this.MarginRequirement = marginRequirement;
			this.AvailableBalance = availableBalance;
			this.Credit = credit;
			this.WaivedDeposit = waivedDeposit;
			this.TotalPosition = totalPosition;
		}

		/// <summary>
		/// Overwrites every figure from the argument in place. A null argument throws on the first
		/// read, before anything has changed.
		/// </summary>
		internal virtual void Update(AccountResourcesDto update)
		{
			this.ClientAccountId = update.ClientAccountId;
			this.CashBalance = update.CashBalance;
			this.OpenPnl = update.OpenPnl;
			this.NetEquity = update.NetEquity;
			this.MarginRequirement = update.MarginRequirement;
			this.AvailableBalance = update.AvailableBalance;
			this.Credit = update.Credit;
			this.WaivedDeposit = update.WaivedDeposit;
			this.TotalPosition = update.TotalPosition;
		}

		public bool EqualsExcludingChildren(AccountResourcesDto other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// Decimal == compares numeric value, so 10.50 and 10.5 count as equal.
			return ClientAccountId == other.ClientAccountId
				&& CashBalance == other.CashBalance
				&& OpenPnl == other.OpenPnl
				&& NetEquity == other.NetEquity
				&& MarginRequirement == other.MarginRequirement
				&& AvailableBalance == other.AvailableBalance
				&& Credit == other.Credit
				&& WaivedDeposit == other.WaivedDeposit
				&& TotalPosition == other.TotalPosition;
		}

		public bool Equals(AccountResourcesDto other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			return ClientAccountId == other.ClientAccountId
				&& CashBalance == other.CashBalance
				&& OpenPnl == other.OpenPnl
				&& NetEquity == other.NetEquity
				&& MarginRequirement == other.MarginRequirement
				&& AvailableBalance == other.AvailableBalance
				&& Credit == other.Credit
				&& WaivedDeposit == other.WaivedDeposit
				&& TotalPosition == other.TotalPosition;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// The exact-type check keeps equality symmetric between this class and any subclass.
			if (obj.GetType() != GetType())
				return false;
			return Equals((AccountResourcesDto)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Seeds the hash with the id, then each step takes hash * 397 XOR the next
				// member's hash. For example, id 2 and a CashBalance hashing to 5 gives 2*397 ^ 5
				// = 794 ^ 5 = 799.
				int hashCode = ClientAccountId;
				hashCode = (hashCode * 397) ^ CashBalance.GetHashCode();
				hashCode = (hashCode * 397) ^ OpenPnl.GetHashCode();
				hashCode = (hashCode * 397) ^ NetEquity.GetHashCode();
				hashCode = (hashCode * 397) ^ MarginRequirement.GetHashCode();
				hashCode = (hashCode * 397) ^ AvailableBalance.GetHashCode();
				hashCode = (hashCode * 397) ^ Credit.GetHashCode();
				hashCode = (hashCode * 397) ^ WaivedDeposit.GetHashCode();
				hashCode = (hashCode * 397) ^ TotalPosition.GetHashCode();
				return hashCode;
			}
		}
	}
}
