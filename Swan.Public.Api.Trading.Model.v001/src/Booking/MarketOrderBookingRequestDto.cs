/*
 * Carries a market order booking request: market and currency ids, a lot count, stop and limit
 * distances as PriceDistanceDto children, and an optional trailing step. Update changes the
 * existing distance objects in place rather than replacing them, and EqualsExcludingChildren
 * compares only the scalar values while Equals and the hash include the children. Compiler
 * warnings are disabled for the file.
 */
#pragma warning disable

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
	using System;
	using Model.v000;

	public class MarketOrderBookingRequestDto : Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.IMarketOrderBookingRequestDto, IEquatable<MarketOrderBookingRequestDto>
	{
		public int MarketId { get; private set; }
		public int CurrencyId { get; private set; }
		public decimal Lots { get; private set; }
		public PriceDistanceDto StopDistance { get; private set; }
		public PriceDistanceDto LimitDistance { get; private set; }
		public decimal? TrailingStep { get; private set; }

		/// <summary>
		/// Defaults create both distance children, so Update can call into them; TrailingStep
		/// starts null.
		/// </summary>
		internal MarketOrderBookingRequestDto()
		{
			MarketId = 0;
			CurrencyId = 0;
			Lots = 0;
			StopDistance = new PriceDistanceDto();
			LimitDistance = new PriceDistanceDto();
			TrailingStep = default(decimal?);
		}

		internal MarketOrderBookingRequestDto(Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.IMarketOrderBookingRequestDto dto) : this(dto.MarketId, dto.CurrencyId, dto.Lots, dto.StopDistance, dto.LimitDistance, dto.TrailingStep)
		{
		}
		
		public MarketOrderBookingRequestDto(
			int marketId,
			int currencyId,
			decimal lots,
			PriceDistanceDto stopDistance,
			PriceDistanceDto limitDistance,
			decimal? trailingStep
		)
		{
			MarketId = marketId;
			CurrencyId = currencyId;
			Lots = lots;
			StopDistance = stopDistance;
			LimitDistance = limitDistance;
			TrailingStep = trailingStep;
		}

		/// <summary>
		/// The distance children are kept and receive the new values through
		/// PriceDistanceDto.Update instead of being replaced. StopDistance and LimitDistance must
		/// therefore be non-null here, or a NullReferenceException is thrown; the public
		/// constructor accepts null for them.
		/// </summary>
		internal virtual void Update(MarketOrderBookingRequestDto update)
		{
			MarketId = update.MarketId;
			CurrencyId = update.CurrencyId;
			Lots = update.Lots;
			StopDistance.Update(update.StopDistance);
			LimitDistance.Update(update.LimitDistance);
			TrailingStep = update.TrailingStep;
		}

		/// <summary>
		/// Leaves out StopDistance and LimitDistance, so two requests that differ only in their
		/// distances count as equal here but not in Equals.
		/// </summary>
		public bool EqualsExcludingChildren(MarketOrderBookingRequestDto other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return MarketId == other.MarketId && CurrencyId == other.CurrencyId && Lots == other.Lots && TrailingStep == other.TrailingStep;
		}

		public bool Equals(MarketOrderBookingRequestDto other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return MarketId == other.MarketId && CurrencyId == other.CurrencyId && Lots == other.Lots && Equals(StopDistance, other.StopDistance) && Equals(LimitDistance, other.LimitDistance) && TrailingStep == other.TrailingStep;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((MarketOrderBookingRequestDto)obj);
		}

		/// <summary>
		/// Hashes the children too, matching Equals rather than EqualsExcludingChildren. Example:
		/// MarketId 2 and CurrencyId 3 give 2 * 397 = 794, then 794 ^ 3 = 793.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = MarketId;
				hashCode = (hashCode * 397) ^ CurrencyId;
				hashCode = (hashCode * 397) ^ Lots.GetHashCode();
				hashCode = (hashCode * 397) ^ (StopDistance != null ? StopDistance.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (LimitDistance != null ? LimitDistance.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ TrailingStep.GetHashCode();
				return hashCode;
			}
		}
	}
}
