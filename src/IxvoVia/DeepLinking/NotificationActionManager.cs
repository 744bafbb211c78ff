/*
 * Routes notification key/value pairs to AbstractNotificationAction components. Init subscribes to
 * the startup manager's finished event and marks boot as done. ReceiveNotificationData processes
 * each pair at once if startup has finished, and otherwise queues it with its type. When startup
 * finishes, queued pairs are replayed in arrival order and removed. Each pair's key is split at
 * its first underscore, and the action is chosen by prefix or by full key. When no action matches,
 * m_invalidCodeAction handles the pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PriraRen.Skeleton;
using UnityEngine;

namespace IxvoVia.DeepLinking
{
    public class NotificationActionManager : AbstractBootInstance
    {
        [SerializeField] private DalmeTor.StartUp.GCStartUpManager m_startupManager;
        [SerializeField] private List<AbstractNotificationAction> m_actions;
        [SerializeField] private AbstractNotificationAction m_invalidCodeAction;
        [SerializeField] private AbstractNotificationAction m_updateAppAction;

        private const string REDIRECT_PREFIX = "REDIRECT_";
        private const string PROMOCODE_PREFIX = "PROMOCODE_";

        public DalmeTor.StartUp.GCStartUpManager StartupManager
        {
            get 
            {
                if (m_startupManager == null) 
                {
                    // Lazy scene lookup; if none is found this returns null after logging, and the
                    // callers' member accesses would then throw.
                    m_startupManager = GameObject.FindObjectOfType<DalmeTor.StartUp.GCStartUpManager>();
                    if(m_startupManager == null)
                    {
                        Debug.LogError("No StartupManager found!");
                    }
                }
                return m_startupManager; 
            }
        }

        /// <summary>
        /// Pairs that arrived before startup finished, each kept with its notification type.
        /// </summary>
        private List<KeyValuePair<NotificationType, KeyValuePair<string, string>>> m_cachedNotificationData = new List<KeyValuePair<NotificationType, KeyValuePair<string, string>>>();

        public override void Init()
        {
            // Each Init call adds another handler, so calling it twice would replay the queue
            // twice per event.
            StartupManager.m_OnStartupFinished += 
            () =>
            {
                ProcessCachedNotifications();
            };

            IsBootFinished = true;
        }

        public void ReceiveNotificationData(IDictionary<string, string> a_notificationData, NotificationType a_type)
        {
            if (a_notificationData == null)
            {
                return;
            }            

            foreach (var data in a_notificationData)
            {
                Debug.Log("received action key: " + data.Key + " value: " + data.Value);

                // Checked per pair, so one dictionary can be split between immediate processing
                // and the queue.
                if (StartupManager.StartupFinished)
                {
                    ProcessNotificationData(data, a_type);
                }
                else
                {
                    m_cachedNotificationData.Add(new KeyValuePair<NotificationType, KeyValuePair<string, string>>(a_type, data));
                }
            }
        }

        private void ProcessCachedNotifications()
        {
            // After reversing, the last index holds the earliest pair. Walking backwards therefore
            // replays in arrival order, and RemoveAt at the end never shifts the remaining items.
            // For example, A,B,C becomes C,B,A, and i=2,1,0 processes A, then B, then C.
            m_cachedNotificationData.Reverse();

            for (int i = m_cachedNotificationData.Count - 1; i >= 0 ; --i)
            {
                ProcessNotificationData(m_cachedNotificationData[i].Value, m_cachedNotificationData[i].Key);
                m_cachedNotificationData.RemoveAt(i);
            }
        }

        private void ProcessNotificationData(KeyValuePair<string, string> a_notificationData, NotificationType a_type)
        {
            if (string.IsNullOrEmpty(a_notificationData.Key))
            {
                return;
            }

            AbstractNotificationAction action = null;
            // The prefix keeps its underscore, so "PROMOCODE_X1" gives key "PROMOCODE_" and value
            // "X1". With no underscore, IndexOf returns -1, so the key is empty and the value is
            // the whole key.
            string key = a_notificationData.Key.Substring(0, a_notificationData.Key.IndexOf("_") + 1);
            string value = a_notificationData.Key.Substring(a_notificationData.Key.IndexOf("_") + 1);

            switch (key)
            {
                case REDIRECT_PREFIX:
                    action = m_actions.Find((item) => { return item.ActionName().Equals(REDIRECT_PREFIX); });
                    break;
                case PROMOCODE_PREFIX:
                    action = m_actions.Find((item) => { return item.ActionName().Equals(PROMOCODE_PREFIX); });
                    break;
                default:
                    // Unprefixed keys must match an action's ActionName in full.
                    action = m_actions.Find((item) => { return item.ActionName().Equals(a_notificationData.Key); });
                    break;
            }

            if (action == null)
            {
                // m_invalidCodeAction must be assigned, or the call below throws for unmatched
                // keys.
                action = m_invalidCodeAction;
            }

            // The suffix after the prefix becomes the action's value, and the notification's own
            // value is passed as its only data item.
            action.HandleEventAction(value, a_notificationData.Value);
        }
    }
}
