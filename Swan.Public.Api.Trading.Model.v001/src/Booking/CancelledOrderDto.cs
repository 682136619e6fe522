#pragma warning disable

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
	using System;
	using Model.v000;

	public class CancelledOrderDto : Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.ICancelledOrderDto, IEquatable<CancelledOrderDto>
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
		/// Among the reference properties, only Reference starts null. Both identifiers are new
		/// instances with SurrogateId 0, and the enums start at OrderType.Stop and
		/// OrderStatus.Active.
		/// </summary>
		internal CancelledOrderDto()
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
		/// Passes the source's identifier objects by reference, so the copy shares them instead of
		/// cloning them. A null dto throws NullReferenceException on the first property read.
		/// </summary>
		internal CancelledOrderDto(Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.ICancelledOrderDto dto) : this(dto.InstructionIdentifier, dto.OrderType, dto.Quantity, dto.TriggerPrice, dto.Status, dto.LinkedTradeInstructionIdentifier, dto.CurrencyId, dto.Level, dto.ContingentStopDistance, dto.ContingentLimitDistance, dto.TrailingStep, dto.TriggeringTime, dto.IsGuaranteed, dto.ContingentIsGuaranteedStop, dto.Reference, dto.ExpiryDateTime, dto.Distance)
		{
		}
		
		/// <summary>
		/// Stores every argument as given with no validation, so null identifiers and zero or
		/// negative amounts are accepted.
		/// </summary>
		public CancelledOrderDto(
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
		/// Replaces the identifiers by reference instead of updating them in place, so afterwards
		/// this instance and update share both identifier objects. The hash depends on every
		/// property, so an instance must not be updated while it is a key in a hash-based
		/// collection.
		/// </summary>
		internal virtual void Update(CancelledOrderDto update)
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
		/// Compares the same seventeen properties as Equals(CancelledOrderDto), so the two return
		/// the same result for any pair.
		/// </summary>
		public bool EqualsExcludingChildren(CancelledOrderDto other)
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
		/// Decimal equality ignores scale, so a Quantity of 2.5m matches 2.50m. A nullable pair
		/// matches when both are null and fails when only one is. Identifiers go through
		/// object.Equals and then InstructionIdentifierDto.Equals, so two distinct objects with
		/// SurrogateId 42 match. DateTime values compare by ticks and ignore Kind, and Reference is
		/// compared ordinally, with null matching null.
		/// </summary>
		public bool Equals(CancelledOrderDto other)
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
		/// The exact type check means a subclass instance never equals a plain CancelledOrderDto
		/// with the same values, which keeps the comparison symmetric.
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
			return Equals((CancelledOrderDto)obj);
		}

		/// <summary>
		/// Each step multiplies the running value by 397 and XORs in the next property's hash, in
		/// declaration order. unchecked lets the multiplication wrap on overflow instead of
		/// throwing. Null references and null nullable values contribute 0. Example: an identifier
		/// with SurrogateId 1 gives a start of 1, and 1 * 397 = 397 is then XOR-ed with the order
		/// type's integer value.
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
