/*
 * Carries a closed trade's identifier, three quantities, profit and loss, trade price and
 * reference as a value object; its private setters leave changes to the constructors and the
 * internal Update method. Equality and the hash cover all seven properties, with the identifier
 * compared by its SurrogateId, and all compiler warnings are silenced for the file.
 */
#pragma warning disable

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
	using System;
	using Model.v000;

	public class ClosedTradeDto : Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.IClosedTradeDto, IEquatable<ClosedTradeDto>
	{
		public InstructionIdentifierDto InstructionIdentifier { get; private set; }
		public decimal ClosedQuantity { get; private set; }
		public decimal OriginalQuantity { get; private set; }
		public decimal RemainingQuantity { get; private set; }
		public decimal Pnl { get; private set; }
		public decimal TradePrice { get; private set; }
		public string Reference { get; private set; }

		/// <summary>
		/// Defaults give a non-null identifier with SurrogateId 0, zero for every decimal and a
		/// null Reference.
		/// </summary>
		internal ClosedTradeDto()
		{
			InstructionIdentifier = new InstructionIdentifierDto();
			ClosedQuantity = 0;
			OriginalQuantity = 0;
			RemainingQuantity = 0;
			Pnl = 0;
			TradePrice = 0;
			Reference = null;
		}

		/// <summary>
		/// Copies the interface's values into the public constructor and shares the source's
		/// identifier object. A null dto throws on the first read.
		/// </summary>
		internal ClosedTradeDto(Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.IClosedTradeDto dto) : this(dto.InstructionIdentifier, dto.ClosedQuantity, dto.OriginalQuantity, dto.RemainingQuantity, dto.Pnl, dto.TradePrice, dto.Reference)
		{
		}
		
		/// <summary>
		/// Stores the arguments as given; no relation between ClosedQuantity, OriginalQuantity and
		/// RemainingQuantity is checked.
		/// </summary>
		public ClosedTradeDto(
			InstructionIdentifierDto instructionIdentifier,
			decimal closedQuantity,
			decimal originalQuantity,
			decimal remainingQuantity,
			decimal pnl,
			decimal tradePrice,
			string reference
		)
		{
			InstructionIdentifier = instructionIdentifier;
			ClosedQuantity = closedQuantity;
			OriginalQuantity = originalQuantity;
			RemainingQuantity = remainingQuantity;
			Pnl = pnl;
			TradePrice = tradePrice;
			Reference = reference;
		}

		/// <summary>
		/// The identifier is replaced by reference, so both instances then share it. Because the
		/// hash uses every property, do not update an instance that is a key in a hash-based
		/// collection.
		/// </summary>
		internal virtual void Update(ClosedTradeDto update)
		{
			InstructionIdentifier = update.InstructionIdentifier;
			ClosedQuantity = update.ClosedQuantity;
			OriginalQuantity = update.OriginalQuantity;
			RemainingQuantity = update.RemainingQuantity;
			Pnl = update.Pnl;
			TradePrice = update.TradePrice;
			Reference = update.Reference;
		}

		/// <summary>
		/// Compares the same seven properties as Equals(ClosedTradeDto), so both return the same
		/// result.
		/// </summary>
		public bool EqualsExcludingChildren(ClosedTradeDto other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return Equals(InstructionIdentifier, other.InstructionIdentifier) && ClosedQuantity == other.ClosedQuantity && OriginalQuantity == other.OriginalQuantity && RemainingQuantity == other.RemainingQuantity && Pnl == other.Pnl && TradePrice == other.TradePrice && string.Equals(Reference, other.Reference);
		}

		public bool Equals(ClosedTradeDto other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return Equals(InstructionIdentifier, other.InstructionIdentifier) && ClosedQuantity == other.ClosedQuantity && OriginalQuantity == other.OriginalQuantity && RemainingQuantity == other.RemainingQuantity && Pnl == other.Pnl && TradePrice == other.TradePrice && string.Equals(Reference, other.Reference);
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
			return Equals((ClosedTradeDto)obj);
		}

		/// <summary>
		/// Example: an identifier with SurrogateId 5 starts the value at 5, and 5 * 397 = 1985 is
		/// XOR-ed with ClosedQuantity's hash. unchecked lets later multiplications wrap on
		/// overflow.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = (InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ ClosedQuantity.GetHashCode();
				hashCode = (hashCode * 397) ^ OriginalQuantity.GetHashCode();
				hashCode = (hashCode * 397) ^ RemainingQuantity.GetHashCode();
				hashCode = (hashCode * 397) ^ Pnl.GetHashCode();
				hashCode = (hashCode * 397) ^ TradePrice.GetHashCode();
				hashCode = (hashCode * 397) ^ (Reference != null ? Reference.GetHashCode() : 0);
				return hashCode;
			}
		}
	}
}
