using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#pragma warning disable 0659

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// The break is held as two time-of-day offsets, stored as given. Nothing here requires
    /// BreakStart to be before BreakEnd.
    /// </summary>
    public class UnderlyingBreakDto : IUnderlyingBreakDto, IEquatable<UnderlyingBreakDto>
    {
        public TimeSpan BreakStart { get; private set; }

        public TimeSpan BreakEnd { get; private set; }

        internal UnderlyingBreakDto()
        {
            BreakStart = default(TimeSpan);
            BreakEnd = default(TimeSpan);
        }

        internal UnderlyingBreakDto(IUnderlyingBreakDto dto)
            : this(dto.BreakStart, dto.BreakEnd)
        {
        }

        public UnderlyingBreakDto(TimeSpan breakStart, TimeSpan breakEnd)
        {
            BreakStart = breakStart;
            BreakEnd = breakEnd;
        }

        /// <summary>
        /// Both values are overwritten in place, so every holder of this instance sees the new
        /// break.
        /// </summary>
        internal virtual void Update(UnderlyingBreakDto update)
        {
            BreakStart = update.BreakStart;
            BreakEnd = update.BreakEnd;
        }

        /// <summary>
        /// There are no child objects, so this gives the same result as Equals.
        /// </summary>
        public bool EqualsExcludingChildren(UnderlyingBreakDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return BreakStart == other.BreakStart && BreakEnd == other.BreakEnd;
        }

        public bool Equals(UnderlyingBreakDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return BreakStart == other.BreakStart && BreakEnd == other.BreakEnd;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UnderlyingBreakDto)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap on overflow rather than throw in a checked build.
            unchecked
            {
                return (BreakStart.GetHashCode() * 397) ^ BreakEnd.GetHashCode();
            }
        }
    }
}
