using System;

namespace Swan.Api.Model
{
    /// <summary>
    /// Ordered first by Era, then by Number: (1, 900) sorts before (2, 0).
    /// </summary>
    public class ApiSequenceNumberDto : IComparable<ApiSequenceNumberDto>, IEquatable<ApiSequenceNumberDto>
    {
        public long Era { get; private set; }
        public long Number { get; private set; }

        public ApiSequenceNumberDto(long era, long number)
        {
            Era = era;
            Number = number;
        }

        /// <summary>
        /// The result is always -1, 0 or 1. other must not be null, and neither may the left
        /// operand of the ordering operators.
        /// </summary>
        public int CompareTo(ApiSequenceNumberDto other)
        {
            var eraDifference = Era - other.Era;
            if (eraDifference == 0)
            {
                var numberDifference = Number - other.Number;
                if (numberDifference == 0)
                    return 0;
                return numberDifference < 0
                           ? -1
                           : 1;
            }

            return eraDifference < 0
                       ? -1
                       : 1;
        }

        public static bool operator <=(ApiSequenceNumberDto left, ApiSequenceNumberDto right)
        {
            return left.CompareTo(right) <= 0;
        }

        public static bool operator >=(ApiSequenceNumberDto left, ApiSequenceNumberDto right)
        {
            return left.CompareTo(right) >= 0;
        }

        public static bool operator <(ApiSequenceNumberDto left, ApiSequenceNumberDto right)
        {
            return left.CompareTo(right) < 0;
        }

        public static bool operator >(ApiSequenceNumberDto left, ApiSequenceNumberDto right)
        {
            return left.CompareTo(right) > 0;
        }

        /// <summary>
        /// Goes through static object.Equals, so two nulls are equal and null against an instance
        /// is false. The ordering operators do not accept null.
        /// </summary>
        public static bool operator ==(ApiSequenceNumberDto left, ApiSequenceNumberDto right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ApiSequenceNumberDto left, ApiSequenceNumberDto right)
        {
            return !Equals(left, right);
        }

        public bool Equals(ApiSequenceNumberDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Era == other.Era && Number == other.Number;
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

            // Exact type match, so a subclass instance never equals a base instance with the same
            // values.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ApiSequenceNumberDto) obj);
        }

        public override int GetHashCode()
        {
            // Multiplying can overflow, so unchecked lets it wrap instead of throwing. Era 1,
            // Number 0 hashes to 397.
            unchecked
            {
                return (Era.GetHashCode()*397) ^ Number.GetHashCode();
            }
        }
    }
}
