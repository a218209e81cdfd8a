/*
 * Keeps each name and handler it registers with NotificationCenter.DefaultCenter() in a list,
 * which OnDestroy walks to remove the same pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using CFramework;

/// <summary>
/// Registers this object's handlers with the NotificationCenter, until the object is destroyed.
/// </summary>
public class Observer : MonoBehaviour
{
    List<KeyValuePair<string, INotificationCenter.Event_Handler>> handlers = new List<KeyValuePair<string, INotificationCenter.Event_Handler>>();

    public void AddEventHandler(string name, INotificationCenter.Event_Handler handler)
    {
        // A pair added twice is kept twice, so OnDestroy asks for its removal twice.
        handlers.Add(new KeyValuePair<string, INotificationCenter.Event_Handler>(name, handler));
        NotificationCenter.DefaultCenter().AddEventHandler(name, handler);
    }

    void OnDestroy()
    {
        foreach (KeyValuePair<string, INotificationCenter.Event_Handler> pair in handlers)
        {
            NotificationCenter.DefaultCenter().RemoveEventHandler(pair.Key, pair.Value);
        }
    }
}
