// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.Plugins.Messenger): own code written from the callers in 005 and 001.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    /// <summary>Disposing it ends the subscription; disposing twice does nothing more.</summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        readonly Action _unsubscribe;
        int _disposed;

        internal MvxSubscriptionToken(Action unsubscribe)
        {
            _unsubscribe = unsubscribe;
        }

        internal bool IsDisposed
        {
            get { return _disposed != 0; }
        }

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposed, 1) == 0)
            {
                _unsubscribe();
            }
        }
    }

    /// <summary>
    /// Delivers a message to the subscribers of its exact type (not of its base types), on the
    /// publishing thread, the main thread or a pool thread as each subscriber asked.
    /// </summary>
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;

        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;

        MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessenger : IMvxMessenger
    {
        class Subscription
        {
            public MvxSubscriptionToken Token;
            public Action<Action> Deliver;
            public Action<MvxMessage> Action;
        }

        readonly object _sync = new object();
        readonly Dictionary<Type, List<Subscription>> _subscriptions = new Dictionary<Type, List<Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            return Add(deliveryAction, delivery => delivery());
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            return Add(deliveryAction, MvxMainThread.Run);
        }

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            return Add(deliveryAction, delivery => ThreadPool.QueueUserWorkItem(_ => delivery()));
        }

        /// <summary>
        /// This stub holds each delivery action strongly until its token is disposed. MvvmCross
        /// holds it weakly by default, so there a subscription can also end once nothing holds its
        /// token.
        /// </summary>
        MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, Action<Action> deliver) where TMessage : MvxMessage
        {
            var subscription = new Subscription { Deliver = deliver, Action = message => deliveryAction((TMessage)message) };
            subscription.Token = new MvxSubscriptionToken(() =>
            {
                lock (_sync)
                {
                    _subscriptions[typeof(TMessage)].Remove(subscription);
                }
            });

            lock (_sync)
            {
                List<Subscription> list;
                if (!_subscriptions.TryGetValue(typeof(TMessage), out list))
                {
                    _subscriptions[typeof(TMessage)] = list = new List<Subscription>();
                }
                list.Add(subscription);
            }
            return subscription.Token;
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<Subscription> subscribers;
            lock (_sync)
            {
                List<Subscription> list;
                if (!_subscriptions.TryGetValue(message.GetType(), out list))
                {
                    return;
                }
                subscribers = list.ToList();
            }

            foreach (var subscription in subscribers)
            {
                // A subscription ended while the message waited for its thread gets nothing.
                subscription.Deliver(() =>
                {
                    if (!subscription.Token.IsDisposed)
                    {
                        subscription.Action(message);
                    }
                });
            }
        }
    }

    /// <summary>Registers the messenger.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxMessenger>())
            {
                Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessenger());
            }
        }
    }
}
