/*
 * Base for the UI's live keyed collections: subclasses fill Collection with a snapshot and then
 * call OnCollectionChanged and OnValueChanged from their source's event handlers. Both methods
 * take one per-instance lock, apply the change to the dictionary and raise CollectionChanged or
 * ValueChanged inside that lock. Updates and notifications from different threads are therefore
 * serialized, and listeners see the dictionary already changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    public abstract class
        TradingEntityCollection<TKey, TValue, TCollectionChangedEventArgs, TValueChangedEventArgs>
        : ModelObject,
            ITradingEntityCollection<TKey, TValue, TCollectionChangedEventArgs, TValueChangedEventArgs>
        where TValueChangedEventArgs : class
    {
        /// <summary>
        /// Guards Collection and the raising of both events; handlers run while it is held.
        /// </summary>
        private readonly object _instanceLocker = new object();

        protected TradingEntityCollection(IErrorReportingService errorReportingService) : base(errorReportingService)
        {
        }

        #region Public Properties

        public IDictionary<TKey, TValue> Collection { get; protected set; }

        #endregion

        #region Protected Methods

        protected void OnCollectionChanged(TKey key, TValue value, CollectionAction action,
            TCollectionChangedEventArgs collectionChangedEventArgs)
        {
            lock (_instanceLocker)
            {
                switch (action)
                {
                    case CollectionAction.Add:
                        // The indexer inserts or replaces, so an Add for a key already present
                        // overwrites the stored value instead of throwing.
                        Collection[key] = value;
                        break;
                    case CollectionAction.Remove:
                        // A Remove for an unknown key changes nothing, but CollectionChanged is
                        // still raised below.
                        if (Collection.ContainsKey(key))
                            Collection.Remove(key);
                        break;
                    default:
                        // Any action other than Add and Remove throws before the dictionary
                        // changes or the event is raised.
                        throw new InvalidEnumArgumentException();
                }
                if (CollectionChanged != null)
                    CollectionChanged(this, collectionChangedEventArgs);
            }
        }

        protected void OnValueChanged(TKey key, TValue value, TValueChangedEventArgs valueChangedEventArgs)
        {
            lock (_instanceLocker)
            {

                // The value is stored even for a key not yet in the dictionary, so a change notice
                // can also add an entry.
                Collection[key] = value;

                // Null arguments mean update only: MarketListModel uses this for price ticks and
                // raises its own event instead.
                if (valueChangedEventArgs != null)
                {
                    if (ValueChanged != null)
                        ValueChanged(this, valueChangedEventArgs);
                }
            }
        }

        #endregion Protected Methods

        #region ITradingEntityCollection Implementation

        #region Public Events

        public event EventHandler<TCollectionChangedEventArgs> CollectionChanged;
        public event EventHandler<TValueChangedEventArgs> ValueChanged;

        #endregion Public Events

        #endregion ITradingEntityCollection Implementation

        public override void DoDispose()
        {
        }
    }
}
