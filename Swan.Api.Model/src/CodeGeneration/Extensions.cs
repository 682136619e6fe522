using System.Collections.Generic;

namespace Swan.CodeGeneration.Bcl
{
    /// <summary>
    /// Value comparison of the collections the DTOs hold, used by their Equals methods.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// True when both lists are null, or both hold equal items in the same order.
        /// </summary>
        public static bool ListEquals<T>(this IList<T> list, IList<T> other)
        {
            if (ReferenceEquals(list, other)) return true;
            if (list == null || other == null) return false;
            if (list.Count != other.Count) return false;

            for (var i = 0; i < list.Count; i++)
            {
                if (!Equals(list[i], other[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// True when both dictionaries are null, or both hold the same keys with equal values.
        /// </summary>
        public static bool DictionaryEquals<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other)
        {
            if (ReferenceEquals(dictionary, other)) return true;
            if (dictionary == null || other == null) return false;
            if (dictionary.Count != other.Count) return false;

            foreach (var pair in dictionary)
            {
                TValue value;
                if (!other.TryGetValue(pair.Key, out value) || !Equals(pair.Value, value)) return false;
            }

            return true;
        }
    }
}
