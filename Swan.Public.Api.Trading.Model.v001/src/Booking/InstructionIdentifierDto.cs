/*
 * Wraps a single long SurrogateId as a value object whose equality and hashing use that number
 * alone, so the identifiers held by the order and trade DTOs compare by value; all warnings are
 * off for the file.
 */
#pragma warning disable

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
	using System;
	using Model.v000;

	public class InstructionIdentifierDto : Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.IInstructionIdentifierDto, IEquatable<InstructionIdentifierDto>
	{
		public long SurrogateId { get; private set; }

		internal InstructionIdentifierDto()
		{
			SurrogateId = 0;
		}

		internal InstructionIdentifierDto(Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.IInstructionIdentifierDto dto) : this(dto.SurrogateId)
		{
		}
		
		public InstructionIdentifierDto(
			long surrogateId
		)
		{
			SurrogateId = surrogateId;
		}

		/// <summary>
		/// Overwrites SurrogateId in place, so every DTO holding this instance sees the new value.
		/// </summary>
		internal virtual void Update(InstructionIdentifierDto update)
		{
			SurrogateId = update.SurrogateId;
		}

		public bool EqualsExcludingChildren(InstructionIdentifierDto other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return SurrogateId == other.SurrogateId;
		}

		public bool Equals(InstructionIdentifierDto other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return SurrogateId == other.SurrogateId;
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
			return Equals((InstructionIdentifierDto)obj);
		}

		/// <summary>
		/// Uses long's own hash, which XORs the low and high 32 bits: SurrogateId 5 hashes to 5,
		/// while 4294967297 (2^32 + 1) hashes to 1 ^ 1 = 0.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = SurrogateId.GetHashCode();
				return hashCode;
			}
		}
	}
}
