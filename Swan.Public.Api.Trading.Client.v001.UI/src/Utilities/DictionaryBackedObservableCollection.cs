/*
 * Keeps a keyed dictionary beside the observable list, so bound views still get change
 * notifications while items are found, replaced or removed by key. Keyed Add, Remove and the key
 * indexer all lock one instance object and update the dictionary before the list. Replacing a
 * key's value puts the new value at the old value's position in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Swan.Public.Api.Trading.Client.v001.UI.Utilities
{
    public class DictionaryBackedObservableCollection<TKey, TValue> : ObservableCollection<TValue>
    {
        private readonly IDictionary<TKey, TValue> _backingDictionary;
        private readonly object _instanceLocker = new object();

        public DictionaryBackedObservableCollection()
        {
            _backingDictionary = new Dictionary<TKey, TValue>();
        }

        public DictionaryBackedObservableCollection(IDictionary<TKey, TValue> dictionary)
            : base(dictionary.Values)
        {
            // Copies the given dictionary, so later changes to the source do not reach this
            // collection. The list starts in the order the source's Values enumerate.
            _backingDictionary = new Dictionary<TKey, TValue>(dictionary);
        }

        /// <summary>
        /// Enumerates the sequence once, so the list and the dictionary are built from the same
        /// items.
        /// </summary>
        public DictionaryBackedObservableCollection(IEnumerable<TValue> collection, Func<TValue, TKey> getKey)
            : this(collection.ToList(), getKey)
        {
        }

        public DictionaryBackedObservableCollection(IList<TValue> list, Func<TValue, TKey> getKey)
            : base(list)
        {
            // ToDictionary throws if two items share a key.
            _backingDictionary = list.ToDictionary(getKey);
        }

        public void Add(TKey key, TValue value)
        {
            lock (_instanceLocker)
            {
                // Dictionary Add throws on a duplicate key before the list is touched, so the two
                // stay in step.
                _backingDictionary.Add(key, value);
                Add(value);
            }
        }

        public void Remove(TKey key)
        {
            lock (_instanceLocker)
            {
                TValue oldValue;
                // A missing key is ignored. IndexOf finds the first list item equal to the old
                // value.
                if (TryGetValue(key, out oldValue))
                {
                    _backingDictionary.Remove(key);
                    var index = IndexOf(oldValue);
                    RemoveAt(index);
                }
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                lock (_instanceLocker)
                {
                    return _backingDictionary[key];
                }
            }
            set
            {
                lock (_instanceLocker)
                {
                    var newValue = value;

                    TValue oldValue;
                    var hasOldValue = TryGetValue(key, out oldValue);

                    _backingDictionary[key] = newValue;

                    // Example: with list [a, b, c], replacing b with d removes index 1 to give [a,
                    // c], and since 1 < 2 it inserts at 1, giving [a, d, c]. Replacing c instead
                    // removes index 2 to give [a, b], and since 2 >= 2 it appends, giving [a, b,
                    // d].
                    if (hasOldValue)
                    {
                        var index = IndexOf(oldValue);

                        RemoveAt(index);
                        if (index >= Count)
                        {
                            Add(newValue);
                        }
                        else
                        {
                            Insert(index, newValue);
                        }
                    }
                    else
                    {
                        Add(newValue);
                    }
                }
            }
        }

        public bool ContainsKey(TKey key)
        {
            lock (_instanceLocker)
            {
                return _backingDictionary.ContainsKey(key);
            }
        }

        /// <summary>
        /// Remove and the indexer setter call this while they already hold the lock.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            return _backingDictionary.TryGetValue(key, out value);
        }
    }
}
