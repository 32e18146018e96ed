/*
 * Keeps the bookkeeping for string-named events. tableName maps each event name to the combined
 * delegate of its listeners. OnListenerEnable and OnListenerDisable check a listener's delegate
 * type against the stored one before it is added or removed. OnListenerDisabled drops an event
 * once no listeners are left, and OnBroadcastMessage throws when a required event has no entry.
 */
using System;
using System.Collections.Generic;

namespace Syrorex.Common
{
    public delegate void Call();
    public delegate void Call<T>(T arg);

    public enum TypeOfMessage
    {
        requireReceiver,
        dontRequireReceiver,
    }

    /// <summary>
    /// The checks and the one table that Broadcaster and every Broadcaster&lt;T&gt; share.
    /// </summary>
    public static class BroadcasterInner
    {
        public static Dictionary<string, Delegate> tableName = new Dictionary<string, Delegate>();

        public static TypeOfMessage receiverMode = TypeOfMessage.dontRequireReceiver;

        public static void OnListenerEnable(string eventName, Delegate listenerBeingAdded)
        {
            if (!tableName.ContainsKey(eventName))
            {
                // A null entry stands for an event with no listeners yet, so the first listener of
                // any type passes the check below.
                tableName.Add(eventName, null);
            }

            Delegate d = tableName[eventName];
            // All listeners of one event must share one delegate type; for example, adding a
            // Call<int> after a Call throws.
            if (d != null && d.GetType() != listenerBeingAdded.GetType())
            {
                throw new Exception(string.Format("Enabling a listener of type {0} for event \"{1}\", which has listeners of type {2}", listenerBeingAdded.GetType().Name, eventName, d.GetType().Name));
            }
        }

        public static void OnListenerDisable(string eventName, Delegate listenerBeingRemoved)
        {
            Delegate d;
            // Removing a listener from an unknown event throws, but an entry that holds null is
            // accepted.
            if (!tableName.TryGetValue(eventName, out d))
            {
                throw new Exception(string.Format("Disabling a listener for event \"{0}\", which has none", eventName));
            }

            if (d != null && d.GetType() != listenerBeingRemoved.GetType())
            {
                throw new Exception(string.Format("Disabling a listener of type {0} for event \"{1}\", which has listeners of type {2}", listenerBeingRemoved.GetType().Name, eventName, d.GetType().Name));
            }
        }

        public static void OnListenerDisabled(string eventName)
        {
            // Call this after the listener has been removed. A null entry means none are left, so
            // the event is dropped, and an unknown name throws KeyNotFoundException from the
            // indexer.
            if (tableName[eventName] == null)
            {
                tableName.Remove(eventName);
            }
        }

        public static void OnBroadcastMessage(string eventName, TypeOfMessage messageType)
        {
            // Under dontRequireReceiver, the default, an event with no entry is sent without any
            // error.
            if (messageType == TypeOfMessage.requireReceiver && !tableName.ContainsKey(eventName))
            {
                throw new Exception(string.Format("Event \"{0}\" was sent with no listener to receive it", eventName));
            }
        }

        public static Exception GenerateMessageException(string eventName)
        {
            return new Exception(string.Format("Event \"{0}\" has listeners of another type than the one sent", eventName));
        }
    }
}
