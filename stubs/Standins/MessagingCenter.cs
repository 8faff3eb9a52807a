// Stand-in for MAUI's MessagingCenter, which MAUI 10 keeps internal: Send, Subscribe and
// Unsubscribe as the app calls them. A message reaches the subscribers of its sender type,
// argument type and name.
namespace Microsoft.Maui.Controls
{
    public static class MessagingCenter
    {
        record Subscription(WeakReference Subscriber, string Message, Type Sender, Type Args, Action<object, object> Callback);

        static readonly List<Subscription> subscriptions = new();

        public static void Send<TSender>(TSender sender, string message) where TSender : class => Deliver(sender, message, typeof(TSender), null, null);

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class =>
            Deliver(sender, message, typeof(TSender), typeof(TArgs), args);

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class =>
            Add(subscriber, message, typeof(TSender), null, (s, _) => callback((TSender)s));

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback) where TSender : class =>
            Add(subscriber, message, typeof(TSender), typeof(TArgs), (s, a) => callback((TSender)s, (TArgs)a));

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class => Remove(subscriber, message, typeof(TSender), null);

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class =>
            Remove(subscriber, message, typeof(TSender), typeof(TArgs));

        static void Add(object subscriber, string message, Type sender, Type args, Action<object, object> callback)
        {
            lock (subscriptions)
                subscriptions.Add(new Subscription(new WeakReference(subscriber), message, sender, args, callback));
        }

        static void Remove(object subscriber, string message, Type sender, Type args)
        {
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.Message == message && s.Sender == sender && s.Args == args && s.Subscriber.Target == subscriber);
        }

        static void Deliver(object sender, string message, Type senderType, Type argsType, object args)
        {
            List<Subscription> matching;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => !s.Subscriber.IsAlive);
                // In this stub, a subscriber to a base sender type also gets messages sent as a
                // derived type. MAUI's MessagingCenter matches the exact sender type only.
                matching = subscriptions.Where(s => s.Message == message && s.Sender.IsAssignableFrom(senderType) && s.Args == argsType).ToList();
            }
            foreach (var subscription in matching)
                subscription.Callback(sender, args);
        }
    }
}
