/*
 * Represents one ledger entry of an account history. It holds a reference, a date, a process type,
 * an optional market name and trade prices, a quantity, a currency, an amount, an optional
 * trade-match date, a running amount and an optional exchange rate. Values arrive through the
 * public constructor, the copying constructor from any IAccountHistoryItemDto, or the internal
 * empty constructor. Only the internal Update overwrites them afterwards. The type has no child
 * collections, so EqualsExcludingChildren and Equals test the same members, and hashing covers all
 * of them too.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Model.v001
{
	public class AccountHistoryItemDto : IAccountHistoryItemDto, IEquatable<AccountHistoryItemDto>
	{
		public long GeneralLedgerReference { get; private set; }

		public DateTime Date { get; private set; }

		public LedgerProcessType LedgerProcessType { get; private set; }

		public string MarketName { get; private set; }

		public decimal? OpeningTradeBookingPrice { get; private set; }

		public decimal? ClosingTradeBookingPrice { get; private set; }

		public decimal? Quantity { get; private set; }

		public int CurrencyId { get; private set; }

		public decimal Amount { get; private set; }

		public DateTime? TradeMatchBookingDate { get; private set; }

		public decimal RunningAmount { get; private set; }

		public decimal? ExchangeRate { get; private set; }

		/// <summary>
		/// Every nullable member starts as null and every number as zero. Date becomes
		/// DateTime.MinValue and LedgerProcessType becomes the enum's zero value.
		/// </summary>
		internal AccountHistoryItemDto()
		{
			GeneralLedgerReference = 0;
			Date = new DateTime();
			LedgerProcessType = 0;
			MarketName = null;
			OpeningTradeBookingPrice = null;
			ClosingTradeBookingPrice = null;
			Quantity = null;
			CurrencyId = 0;
			Amount = 0;
			TradeMatchBookingDate = null;
			RunningAmount = 0;
			ExchangeRate = null;
		}
		
		/// <summary>
		/// Copies member by member from any implementation, so the result is a separate instance of
		/// this class. A null argument throws NullReferenceException.
		/// </summary>
		internal AccountHistoryItemDto(IAccountHistoryItemDto dto) 
			: this(dto.GeneralLedgerReference, dto.Date, dto.LedgerProcessType, dto.MarketName, dto.OpeningTradeBookingPrice, dto.ClosingTradeBookingPrice, dto.Quantity, dto.CurrencyId, dto.Amount, dto.TradeMatchBookingDate, dto.RunningAmount, dto.ExchangeRate)
		{}

		public AccountHistoryItemDto(long generalLedgerReference, DateTime date, LedgerProcessType ledgerProcessType, string marketName, decimal? openingTradeBookingPrice, decimal? closingTradeBookingPrice, decimal? quantity, int currencyId, decimal amount, DateTime? tradeMatchBookingDate, decimal runningAmount, decimal? exchangeRate)
		{
			this.GeneralLedgerReference = generalLedgerReference;
			this.Date = date;
			this.LedgerProcessType = ledgerProcessType;
			this.MarketName = marketName;
			this.OpeningTradeBookingPrice = openingTradeBookingPrice;
			this.ClosingTradeBookingPrice = closingTradeBookingPrice;
			this.Quantity = quantity;
			this.CurrencyId = currencyId;
			this.Amount = amount;
			this.TradeMatchBookingDate = tradeMatchBookingDate;
			this.RunningAmount = runningAmount;
			this.ExchangeRate = exchangeRate;
		}

		/// <summary>
		/// Copies all twelve members from the argument in place, so holders of this reference see
		/// the new values.
		/// </summary>
		internal virtual void Update(AccountHistoryItemDto update)
		{
			this.GeneralLedgerReference = update.GeneralLedgerReference;
			this.Date = update.Date;
			this.LedgerProcessType = update.LedgerProcessType;
			this.MarketName = update.MarketName;
			this.OpeningTradeBookingPrice = update.OpeningTradeBookingPrice;
			this.ClosingTradeBookingPrice = update.ClosingTradeBookingPrice;
			this.Quantity = update.Quantity;
			this.CurrencyId = update.CurrencyId;
			this.Amount = update.Amount;
			this.TradeMatchBookingDate = update.TradeMatchBookingDate;
			this.RunningAmount = update.RunningAmount;
			this.ExchangeRate = update.ExchangeRate;
		}

		public bool EqualsExcludingChildren(AccountHistoryItemDto other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// The nullable decimals use lifted ==: two nulls are equal, and null against a value
			// is not. Also, 2.0 equals 2.00 because decimal comparison ignores trailing zeros.
			return GeneralLedgerReference == other.GeneralLedgerReference
				&& Date == other.Date
				&& LedgerProcessType == other.LedgerProcessType
				&& string.Equals(MarketName, other.MarketName)
				&& OpeningTradeBookingPrice == other.OpeningTradeBookingPrice
				&& ClosingTradeBookingPrice == other.ClosingTradeBookingPrice
				&& Quantity == other.Quantity
				&& CurrencyId == other.CurrencyId
				&& Amount == other.Amount
				&& TradeMatchBookingDate.Equals(other.TradeMatchBookingDate)
				&& RunningAmount == other.RunningAmount
				&& ExchangeRate == other.ExchangeRate;
		}

		public bool Equals(AccountHistoryItemDto other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// DateTime equality compares ticks only and ignores Kind. So a UTC date and a local
			// date with the same ticks count as equal here.
			return GeneralLedgerReference == other.GeneralLedgerReference
				&& Date == other.Date
				&& LedgerProcessType == other.LedgerProcessType
				&& string.Equals(MarketName, other.MarketName)
				&& OpeningTradeBookingPrice == other.OpeningTradeBookingPrice
				&& ClosingTradeBookingPrice == other.ClosingTradeBookingPrice
				&& Quantity == other.Quantity
				&& CurrencyId == other.CurrencyId
				&& Amount == other.Amount
				&& TradeMatchBookingDate.Equals(other.TradeMatchBookingDate)
				&& RunningAmount == other.RunningAmount
				&& ExchangeRate == other.ExchangeRate;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((AccountHistoryItemDto)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Starts from the long's own hash, then folds in each member by multiplying by 397
				// and XORing. Unchecked lets the products wrap instead of throwing.
				int hashCode = GeneralLedgerReference.GetHashCode();
				hashCode = (hashCode * 397) ^ Date.GetHashCode();
				hashCode = (hashCode * 397) ^ (int)LedgerProcessType;
				hashCode = (hashCode * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
				// Nullable GetHashCode returns 0 when there is no value, so null prices add
				// nothing to the mix. This matches the explicit HasValue check used for Quantity.
				hashCode = (hashCode * 397) ^ OpeningTradeBookingPrice.GetHashCode();
				hashCode = (hashCode * 397) ^ ClosingTradeBookingPrice.GetHashCode();
				hashCode = (hashCode * 397) ^ (Quantity.HasValue ? Quantity.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ CurrencyId;
				// Decimal hashes agree with decimal equality, so 2.0 and 2.00 hash alike and the
				// Equals/GetHashCode contract holds.
				hashCode = (hashCode * 397) ^ Amount.GetHashCode();
				hashCode = (hashCode * 397) ^ TradeMatchBookingDate.GetHashCode();
				hashCode = (hashCode * 397) ^ RunningAmount.GetHashCode();
				hashCode = (hashCode * 397) ^ ExchangeRate.GetHashCode();
				return hashCode;
			}
		}
	}
}
