// Stand-in for MAUI's MessagingCenter, which MAUI 10 made internal: subscriptions kept by subscriber,
// message and sender type.
namespace Microsoft.Maui.Controls
{
    public static class MessagingCenter
    {
        private static (object Subscriber, string Message, Type Sender, Action<object> Callback)[] _subscriptions = [];

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
        {
            _subscriptions = [.. _subscriptions, (subscriber, message, typeof(TSender), sender => callback((TSender)sender))];
        }

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        {
            _subscriptions = [.. _subscriptions.Where(subscription => subscription.Subscriber != subscriber || subscription.Message != message || subscription.Sender != typeof(TSender))];
        }

        /// <summary>
        /// Walks the subscriptions as they were when sent, since a handler may subscribe, and skips those
        /// that a handler has removed meanwhile.
        /// </summary>
        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            foreach (var subscription in _subscriptions)
            {
                if (subscription.Message == message && subscription.Sender == typeof(TSender) && _subscriptions.Contains(subscription))
                {
                    subscription.Callback(sender);
                }
            }
        }
    }
}
