/// <summary>
/// The handler type of CFramework.NotificationCenter: it gets the notification's data.
/// </summary>
public abstract class INotificationCenter
{
    public delegate void Event_Handler(object data);
}
