/*
 * Holds the seventeen values of an edited order as a value object with the same shape as
 * CancelledOrderDto; private setters mean only its constructors and the internal Update method
 * change state. Construction starts from defaults, from explicit arguments, or from another
 * implementation of the interface, and Update then copies a whole second instance over it. Equals
 * and GetHashCode use every property and compare both identifiers by SurrogateId, so two objects
 * built separately with equal values behave as the same key. All compiler warnings are disabled
 * for the file.
 */
#pragma warning disable

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
	using System;
	using Model.v000;

	public class EditedOrderDto : Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.IEditedOrderDto, IEquatable<EditedOrderDto>
	{
		public InstructionIdentifierDto InstructionIdentifier { get; private set; }
		public OrderType OrderType { get; private set; }
		public decimal Quantity { get; private set; }
		public decimal TriggerPrice { get; private set; }
		public OrderStatus Status { get; private set; }
		public InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; private set; }
		public int CurrencyId { get; private set; }
		public decimal Level { get; private set; }
		public decimal? ContingentStopDistance { get; private set; }
		public decimal? ContingentLimitDistance { get; private set; }
		public decimal? TrailingStep { get; private set; }
		public DateTime? TriggeringTime { get; private set; }
		public bool IsGuaranteed { get; private set; }
		public bool ContingentIsGuaranteedStop { get; private set; }
		public string Reference { get; private set; }
		public DateTime? ExpiryDateTime { get; private set; }
		public decimal Distance { get; private set; }

		/// <summary>
		/// Among the reference properties, only Reference starts null. Both identifiers are fresh
		/// instances with SurrogateId 0, the order type is OrderType.Stop, the status is
		/// OrderStatus.Active, and the remaining values are zero, false or null.
		/// </summary>
		internal EditedOrderDto()
		{
			InstructionIdentifier = new InstructionIdentifierDto();
			OrderType = OrderType.Stop;
			Quantity = 0;
			TriggerPrice = 0;
			Status = OrderStatus.Active;
			LinkedTradeInstructionIdentifier = new InstructionIdentifierDto();
			CurrencyId = 0;
			Level = 0;
			ContingentStopDistance = default(decimal?);
			ContingentLimitDistance = default(decimal?);
			TrailingStep = default(decimal?);
			TriggeringTime = default(DateTime?);
			IsGuaranteed = false;
			ContingentIsGuaranteedStop = false;
			Reference = null;
			ExpiryDateTime = default(DateTime?);
			Distance = 0;
		}

		/// <summary>
		/// The identifier objects are handed over by reference, so the source and the new instance
		/// share them. A null dto throws NullReferenceException before anything is assigned.
		/// </summary>
		internal EditedOrderDto(Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.IEditedOrderDto dto) : this(dto.InstructionIdentifier, dto.OrderType, dto.Quantity, dto.TriggerPrice, dto.Status, dto.LinkedTradeInstructionIdentifier, dto.CurrencyId, dto.Level, dto.ContingentStopDistance, dto.ContingentLimitDistance, dto.TrailingStep, dto.TriggeringTime, dto.IsGuaranteed, dto.ContingentIsGuaranteedStop, dto.Reference, dto.ExpiryDateTime, dto.Distance)
		{
		}
		
		/// <summary>
		/// No argument is validated; nulls, zero quantities and any combination of contingent
		/// distances are stored unchanged.
		/// </summary>
		public EditedOrderDto(
			InstructionIdentifierDto instructionIdentifier,
			OrderType orderType,
			decimal quantity,
			decimal triggerPrice,
			OrderStatus status,
			InstructionIdentifierDto linkedTradeInstructionIdentifier,
			int currencyId,
			decimal level,
			decimal? contingentStopDistance,
			decimal? contingentLimitDistance,
			decimal? trailingStep,
			DateTime? triggeringTime,
			bool isGuaranteed,
			bool contingentIsGuaranteedStop,
			string reference,
			DateTime? expiryDateTime,
			decimal distance
		)
		{
			InstructionIdentifier = instructionIdentifier;
			OrderType = orderType;
			Quantity = quantity;
			TriggerPrice = triggerPrice;
			Status = status;
			LinkedTradeInstructionIdentifier = linkedTradeInstructionIdentifier;
			CurrencyId = currencyId;
			Level = level;
			ContingentStopDistance = contingentStopDistance;
			ContingentLimitDistance = contingentLimitDistance;
			TrailingStep = trailingStep;
			TriggeringTime = triggeringTime;
			IsGuaranteed = isGuaranteed;
			ContingentIsGuaranteedStop = contingentIsGuaranteedStop;
			Reference = reference;
			ExpiryDateTime = expiryDateTime;
			Distance = distance;
		}

		/// <summary>
		/// Identifiers are swapped for the update's objects rather than updated through their own
		/// Update, so both instances end up sharing them. Since every property feeds the hash,
		/// avoid calling this on an instance held as a key in a dictionary or set.
		/// </summary>
		internal virtual void Update(EditedOrderDto update)
		{
			InstructionIdentifier = update.InstructionIdentifier;
			OrderType = update.OrderType;
			Quantity = update.Quantity;
			TriggerPrice = update.TriggerPrice;
			Status = update.Status;
			LinkedTradeInstructionIdentifier = update.LinkedTradeInstructionIdentifier;
			CurrencyId = update.CurrencyId;
			Level = update.Level;
			ContingentStopDistance = update.ContingentStopDistance;
			ContingentLimitDistance = update.ContingentLimitDistance;
			TrailingStep = update.TrailingStep;
			TriggeringTime = update.TriggeringTime;
			IsGuaranteed = update.IsGuaranteed;
			ContingentIsGuaranteedStop = update.ContingentIsGuaranteedStop;
			Reference = update.Reference;
			ExpiryDateTime = update.ExpiryDateTime;
			Distance = update.Distance;
		}

		/// <summary>
		/// Includes both identifiers, so it covers the same seventeen properties as
		/// Equals(EditedOrderDto) and agrees with it on every pair.
		/// </summary>
		public bool EqualsExcludingChildren(EditedOrderDto other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return Equals(InstructionIdentifier, other.InstructionIdentifier) && OrderType == other.OrderType && Quantity == other.Quantity && TriggerPrice == other.TriggerPrice && Status == other.Status && Equals(LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier) && CurrencyId == other.CurrencyId && Level == other.Level && ContingentStopDistance == other.ContingentStopDistance && ContingentLimitDistance == other.ContingentLimitDistance && TrailingStep == other.TrailingStep && TriggeringTime.Equals(other.TriggeringTime) && IsGuaranteed == other.IsGuaranteed && ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop && string.Equals(Reference, other.Reference) && ExpiryDateTime.Equals(other.ExpiryDateTime) && Distance == other.Distance;
		}

		/// <summary>
		/// Worked case: TriggerPrice 10.0m and 10m compare equal because decimal equality ignores
		/// scale, while ContingentStopDistance null against 0m is unequal. Identifiers match when
		/// their SurrogateId values match, even as separate objects. The DateTime properties
		/// compare by ticks alone, so the same ticks with a different Kind count as equal.
		/// Reference uses ordinal comparison, and two nulls match.
		/// </summary>
		public bool Equals(EditedOrderDto other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return Equals(InstructionIdentifier, other.InstructionIdentifier) && OrderType == other.OrderType && Quantity == other.Quantity && TriggerPrice == other.TriggerPrice && Status == other.Status && Equals(LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier) && CurrencyId == other.CurrencyId && Level == other.Level && ContingentStopDistance == other.ContingentStopDistance && ContingentLimitDistance == other.ContingentLimitDistance && TrailingStep == other.TrailingStep && TriggeringTime.Equals(other.TriggeringTime) && IsGuaranteed == other.IsGuaranteed && ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop && string.Equals(Reference, other.Reference) && ExpiryDateTime.Equals(other.ExpiryDateTime) && Distance == other.Distance;
		}

		/// <summary>
		/// Requires the exact same runtime type, so a subclass instance and a base instance with
		/// identical values are unequal in both directions.
		/// </summary>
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
			return Equals((EditedOrderDto)obj);
		}

		/// <summary>
		/// unchecked lets the repeated multiply by 397 wrap on overflow instead of throwing. Null
		/// references and null nullable values add 0. Example: with SurrogateId 7 the start is 7,
		/// then 7 * 397 = 2779 is XOR-ed with OrderType's integer value.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = (InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (int)OrderType;
				hashCode = (hashCode * 397) ^ Quantity.GetHashCode();
				hashCode = (hashCode * 397) ^ TriggerPrice.GetHashCode();
				hashCode = (hashCode * 397) ^ (int)Status;
				hashCode = (hashCode * 397) ^ (LinkedTradeInstructionIdentifier != null ? LinkedTradeInstructionIdentifier.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ CurrencyId;
				hashCode = (hashCode * 397) ^ Level.GetHashCode();
				hashCode = (hashCode * 397) ^ ContingentStopDistance.GetHashCode();
				hashCode = (hashCode * 397) ^ ContingentLimitDistance.GetHashCode();
				hashCode = (hashCode * 397) ^ TrailingStep.GetHashCode();
				hashCode = (hashCode * 397) ^ TriggeringTime.GetHashCode();
				hashCode = (hashCode * 397) ^ IsGuaranteed.GetHashCode();
				hashCode = (hashCode * 397) ^ ContingentIsGuaranteedStop.GetHashCode();
				hashCode = (hashCode * 397) ^ (Reference != null ? Reference.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ ExpiryDateTime.GetHashCode();
				hashCode = (hashCode * 397) ^ Distance.GetHashCode();
				return hashCode;
			}
		}
	}
}
