using System;

namespace Torvevik.Core.Common.PubSub
{
    /// <summary>
    /// Delivers messages by their type to every subscriber of that type.
    /// </summary>
    public interface IMessenger
    {
        void Publish<TMessage>(TMessage message);
        void Publish<TMessage>() where TMessage : new();
        void Subscribe<TMessage>(object subscriber, Action<TMessage> handler);
    }
}
