/*
 * Wraps a single long SurrogateId as a value object. Two identifiers are equal exactly when their
 * SurrogateId values match and their runtime types are the same, and Update copies the value from
 * another identifier.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    public class PositionIdentifierDto : IPositionIdentifierDto, IEquatable<PositionIdentifierDto>
    {
        public long SurrogateId { get; private set; }

        internal PositionIdentifierDto()
        {
            SurrogateId = 0L;
        }

        internal PositionIdentifierDto(IPositionIdentifierDto dto)
            : this(dto.SurrogateId)
        {
        }

        public PositionIdentifierDto(long surrogateId)
        {
            SurrogateId = surrogateId;
        }

        internal virtual void Update(PositionIdentifierDto update)
        {
            SurrogateId = update.SurrogateId;
        }

        public bool EqualsExcludingChildren(PositionIdentifierDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // With no child objects to skip, this test is identical to Equals.
            return SurrogateId == other.SurrogateId;
        }

        public bool Equals(PositionIdentifierDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return SurrogateId == other.SurrogateId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((PositionIdentifierDto)obj);
        }

        public override int GetHashCode()
        {
            // Hashing a long folds its high 32 bits into the low ones, so a SurrogateId of 5
            // hashes to 5 and equal ids always hash alike.
            return SurrogateId.GetHashCode();
        }
    }
}
