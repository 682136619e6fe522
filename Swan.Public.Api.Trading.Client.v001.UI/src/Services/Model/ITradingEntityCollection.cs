/*
 * Generic keyed collection model with two events: one for changes to the collection itself and one
 * for changes to a single value, each with event arguments set by a type parameter.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using System;
    using System.Collections.Generic;

    public interface ITradingEntityCollection<TKey, TValue, TCollectionChangedEventArgs, TValueChangedEventArgs> : IModelObject
    {
        event EventHandler<TCollectionChangedEventArgs> CollectionChanged;

        event EventHandler<TValueChangedEventArgs> ValueChanged;

        IDictionary<TKey, TValue> Collection { get; }
    }
}
