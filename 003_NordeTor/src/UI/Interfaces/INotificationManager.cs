/*
 * Notification contract: initialise, send now or at a given time with optional repeat, receive,
 * and cancel by a list of ids. SendNotification returns an int, and a NotificationReceived event
 * is raised.
 */
using System;
using System.Collections.Generic;

namespace NordeTor.UI.Interfaces
{
    public interface INotificationManager
    {
        event EventHandler NotificationReceived;

        void Initialize();

        int SendNotification(string title, string message, DateTime? notifyTime = null, bool isRepeats = false);

        void ReceiveNotification(string title, string message);
        void CancelAllNotifications(List<int> notificationIdList);
    }
}
