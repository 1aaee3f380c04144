// Stand-in for MAUI's MessagingCenter, which MAUI 10 made internal: subscriptions kept by message and
// sender type.
namespace Microsoft.Maui.Controls
{
    public static class MessagingCenter
    {
        private static (string Message, Type Sender, Action<object> Callback)[] _subscriptions = [];

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
        {
            _subscriptions = [.. _subscriptions, (message, typeof(TSender), sender => callback((TSender)sender))];
        }

        /// <summary>
        /// Walks the subscriptions as they were when sent, since a handler may subscribe.
        /// </summary>
        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            foreach (var subscription in _subscriptions)
            {
                if (subscription.Message == message && subscription.Sender == typeof(TSender))
                {
                    subscription.Callback(sender);
                }
            }
        }
    }
}
