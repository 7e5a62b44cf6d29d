// Replaces Prism 4's event aggregator (Microsoft.Practices.Prism.Events): EventAggregator hands out one
// event object per event type, and CompositePresentationEvent<T> delivers each payload to its subscribers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : class, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> events = new Dictionary<Type, object>();

        public TEventType GetEvent<TEventType>() where TEventType : class, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out object ev))
                    events[typeof(TEventType)] = ev = new TEventType();
                return (TEventType)ev;
            }
        }
    }

    public class CompositePresentationEvent<TPayload>
    {
        // A subscriber taken with keepSubscriberReferenceAlive false is held weakly and dropped once collected.
        private sealed class Subscription
        {
            private readonly Action<TPayload> strong;
            private readonly WeakReference target;
            private readonly MethodInfo method;

            public Subscription(Action<TPayload> action, bool keepAlive)
            {
                if (keepAlive || action.Target == null) strong = action;
                else { target = new WeakReference(action.Target); method = action.Method; }
            }

            public Action<TPayload> GetAction()
            {
                if (strong != null) return strong;
                object t = target.Target;
                return t == null ? null : (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), t, method);
            }
        }

        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public void Subscribe(Action<TPayload> action) => Subscribe(action, true);

        public void Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            lock (subscriptions) subscriptions.Add(new Subscription(action, keepSubscriberReferenceAlive));
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (subscriptions) subscriptions.RemoveAll(s => { var a = s.GetAction(); return a == null || a.Equals(subscriber); });
        }

        /// <summary>Removes every subscriber of this event.</summary>
        public void UnsubscribeALL()
        {
            lock (subscriptions) subscriptions.Clear();
        }

        public void Publish(TPayload payload)
        {
            var actions = new List<Action<TPayload>>();
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s =>
                {
                    var a = s.GetAction();
                    if (a != null) actions.Add(a);
                    return a == null;
                });
            }
            foreach (var action in actions) action(payload);
        }
    }
}
