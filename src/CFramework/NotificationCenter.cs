/*
 * Routes messages by name. One static instance keeps one multicast handler per name, and handlers
 * are added to it and removed from it. PostNotification calls every handler under that name with
 * the data, at once on the caller's thread. The sender argument is not passed on to handlers.
 */
using System.Collections.Generic;

namespace CFramework
{
    /// <summary>
    /// Hands a notification to the handlers that Observer components registered for its name.
    /// </summary>
    public class NotificationCenter
    {
        static NotificationCenter defaultCenter = new NotificationCenter();

        Dictionary<string, INotificationCenter.Event_Handler> handlers = new Dictionary<string, INotificationCenter.Event_Handler>();

        public static NotificationCenter DefaultCenter()
        {
            return defaultCenter;
        }

        public void AddEventHandler(string name, INotificationCenter.Event_Handler handler)
        {
            INotificationCenter.Event_Handler old;
            handlers.TryGetValue(name, out old);
            // For a new name, old is null, and null plus a handler is that handler. Adding the
            // same handler twice makes it run twice per post.
            handlers[name] = old + handler;
        }

        public void RemoveEventHandler(string name, INotificationCenter.Event_Handler handler)
        {
            INotificationCenter.Event_Handler old;
            if (handlers.TryGetValue(name, out old))
            {
                // Removing the last handler leaves null under the name, which PostNotification
                // skips.
                handlers[name] = old - handler;
            }
        }

        public void PostNotification(object sender, string name, object data = null)
        {
            INotificationCenter.Event_Handler handler;
            if (handlers.TryGetValue(name, out handler) && handler != null)
            {
                handler(data);
            }
        }
    }
}
