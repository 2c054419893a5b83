// Stand-in for the PubSub library's Hub (not served by any registry here), written from its callers:
// LorraVex.Common.Messenger and NordeTor.BL.Helpers.GalraLio derive from / hold a Hub, and the code
// calls Publish<T>, Subscribe<T> (with or without a subscriber object, or with an asynchronous
// handler), Unsubscribe<T> and Exists<T>.
namespace PubSub
{
    /// <summary>
    /// A message hub: handlers subscribe by message type and receive every message published
    /// with that type (or a type derived from it).
    /// </summary>
    public class Hub
    {
        private readonly object _locker = new object();
        private readonly List<Handler> _handlers = new List<Handler>();

        /// <summary>
        /// The process-wide hub.
        /// </summary>
        public static Hub Default { get; } = new Hub();

        /// <summary>
        /// Delivers the message to every handler subscribed to its type (the type of the message
        /// itself, or T when the message is null) or to a type it derives from.
        /// </summary>
        public void Publish<T>(T data)
        {
            var messageType = data?.GetType() ?? typeof(T);
            List<Handler> handlers;
            lock (_locker)
            {
                handlers = _handlers.Where(h => h.MessageType.IsAssignableFrom(messageType)).ToList();
            }

            foreach (var handler in handlers)
            {
                if (handler.Action is Action<T> action)
                {
                    action(data);
                }
                else
                {
                    try
                    {
                        handler.Action.DynamicInvoke(data);
                    }
                    catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException != null)
                    {
                        // A handler's own exception reaches the publisher as it was thrown.
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes the handler to messages of type T.
        /// </summary>
        public void Subscribe<T>(Action<T> handler)
        {
            Subscribe(this, handler);
        }

        /// <summary>
        /// Subscribes the handler to messages of type T on behalf of the subscriber.
        /// </summary>
        public void Subscribe<T>(object subscriber, Action<T> handler)
        {
            if (handler == null)
            {
                return;
            }

            lock (_locker)
            {
                _handlers.Add(new Handler(subscriber, typeof(T), handler));
            }
        }

        /// <summary>
        /// Subscribes an asynchronous handler to messages of type T; Publish starts it and does
        /// not wait for it.
        /// </summary>
        public void Subscribe<T>(Func<T, Task> handler)
        {
            if (handler == null)
            {
                return;
            }

            lock (_locker)
            {
                _handlers.Add(new Handler(this, typeof(T), handler));
            }
        }

        /// <summary>
        /// Removes every handler subscribed to messages of type T.
        /// </summary>
        public void Unsubscribe<T>()
        {
            lock (_locker)
            {
                _handlers.RemoveAll(h => h.MessageType == typeof(T));
            }
        }

        /// <summary>
        /// Removes the given handler of messages of type T.
        /// </summary>
        public void Unsubscribe<T>(Action<T> handler)
        {
            lock (_locker)
            {
                _handlers.RemoveAll(h => h.MessageType == typeof(T) && Equals(h.Action, handler));
            }
        }

        /// <summary>
        /// Tells whether any handler is subscribed to messages of type T.
        /// </summary>
        public bool Exists<T>()
        {
            lock (_locker)
            {
                return _handlers.Any(h => h.MessageType == typeof(T));
            }
        }

        private sealed class Handler
        {
            public Handler(object subscriber, Type messageType, Delegate action)
            {
                Subscriber = subscriber;
                MessageType = messageType;
                Action = action;
            }

            public object Subscriber { get; }

            public Type MessageType { get; }

            public Delegate Action { get; }
        }
    }
}
