using System;
using System.Collections.Generic;

namespace Torvevik.Core.Common.PubSub
{
    /// <summary>
    /// Delivers each message synchronously on the publisher's thread, in subscription order.
    /// Subscriptions hold their handlers strongly, so a subscriber lives as long as the messenger.
    /// Publishing and subscribing are safe from any thread; handlers run outside the lock, so a
    /// handler may publish or subscribe in turn.
    /// </summary>
    public class Messenger : IMessenger
    {
        private readonly Dictionary<Type, List<Delegate>> handlers = new Dictionary<Type, List<Delegate>>();

        public void Publish<TMessage>(TMessage message)
        {
            Delegate[] subscribed;
            lock (handlers)
            {
                List<Delegate> list;
                if (!handlers.TryGetValue(typeof(TMessage), out list))
                {
                    return;
                }
                subscribed = list.ToArray();
            }

            foreach (var handler in subscribed)
            {
                ((Action<TMessage>)handler)(message);
            }
        }

        public void Publish<TMessage>() where TMessage : new()
        {
            Publish(new TMessage());
        }

        public void Subscribe<TMessage>(object subscriber, Action<TMessage> handler)
        {
            lock (handlers)
            {
                List<Delegate> list;
                if (!handlers.TryGetValue(typeof(TMessage), out list))
                {
                    handlers[typeof(TMessage)] = list = new List<Delegate>();
                }
                list.Add(handler);
            }
        }
    }
}
