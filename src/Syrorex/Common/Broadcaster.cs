/*
 * Named-event dispatch: listeners are stored as delegates under a string key in one dictionary
 * shared by the non-generic Broadcaster and every Broadcaster<T>, and SendEvent invokes the
 * combined delegate for that key. Each operation first calls a BroadcasterInner hook, and
 * disabling also calls OnListenerDisabled after removal. Because the table is shared, one event
 * name can hold listeners of only one delegate type.
 */
using System;
using System.Collections.Generic;

namespace Syrorex.Common
{
    public static class Broadcaster
    {
        /// <summary>
        /// Refers to the same dictionary object as BroadcasterInner.tableName.
        /// </summary>
        private static Dictionary<string, Delegate> tableName = BroadcasterInner.tableName;
        
        public static void EnableListener(string eventName, Call handlingMethod)
        {
            BroadcasterInner.OnListenerEnable(eventName, handlingMethod);

            // The indexer read throws if the key is absent, so the entry must exist once
            // OnListenerEnable returns; Combine with a null entry yields just the handler, adding
            // the same handler twice makes it run twice, and combining with a different delegate
            // type throws.
            tableName[eventName] = Delegate.Combine(Broadcaster.tableName[eventName], handlingMethod);
        }

        public static void DisableListener(string eventName, Call handlingMethod)
        {
            BroadcasterInner.OnListenerDisable(eventName, handlingMethod);

            // Remove drops the last matching occurrence; removing the only one leaves the entry
            // holding null.
            tableName[eventName] = Delegate.Remove(Broadcaster.tableName[eventName], handlingMethod);

            BroadcasterInner.OnListenerDisabled(eventName);
        }

        public static void SendEvent(string eventName)
        {
            SendEvent(eventName, BroadcasterInner.receiverMode);
        }

        public static void SendEvent(string eventName, TypeOfMessage messageType)
        {
            BroadcasterInner.OnBroadcastMessage(eventName, messageType);

            Delegate d;
            // An unknown name invokes nothing here.
            if (Broadcaster.tableName.TryGetValue(eventName, out d))
            {
                Call callback = d as Call;
                if (callback != null)
                {
                    callback();
                }
                else
                {
                    // Reached when the stored value is null or a different delegate type, e.g. a
                    // name registered through Broadcaster<int>.
                    throw BroadcasterInner.GenerateMessageException(eventName);
                }
            }
        }

        public static bool IsRegistered(string eventName)
        {
            if (tableName.ContainsKey(eventName))
                return true;

            return false;
        }

    }

    public static class Broadcaster<T>
    {
        private static Dictionary<string, Delegate> tableName = BroadcasterInner.tableName;

        public static void EnableListener(string eventName, Call<T> handlingMethod)
        {
            BroadcasterInner.OnListenerEnable(eventName, handlingMethod);

            Broadcaster<T>.tableName[eventName] = Delegate.Combine(Broadcaster<T>.tableName[eventName], handlingMethod);
        }

        public static void DisableListener(string eventName, Call<T> handlingMethod)
        {
            BroadcasterInner.OnListenerDisable(eventName, handlingMethod);

            Broadcaster<T>.tableName[eventName] = Delegate.Remove(Broadcaster<T>.tableName[eventName], handlingMethod);

            BroadcasterInner.OnListenerDisabled(eventName);
        }

        public static void SendEvent(string eventName, T va)
        {
            SendEvent(eventName, va, BroadcasterInner.receiverMode);
        }

        public static void SendEvent(string eventName, T va, TypeOfMessage messageType)
        {
            BroadcasterInner.OnBroadcastMessage(eventName, messageType);

            Delegate d;
            if (Broadcaster<T>.tableName.TryGetValue(eventName, out d))
            {
                // Same type check as the non-generic version: a plain Call registered under this
                // name throws here.
                Call<T> callback = d as Call<T>;
                if (callback != null)
                {
                    callback(va);
                }
                else
                {
                    throw BroadcasterInner.GenerateMessageException(eventName);
                }
            }
        }

        public static bool IsRegistered(string eventName)
        {
            if (tableName.ContainsKey(eventName))
                return true;

            return false;
        }

    }
}
