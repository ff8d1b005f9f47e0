/*
 * Event arguments for two events: whether a login finished, and a notification load with its
 * result and an error flag that defaults to true.
 */
using System;
using vCloud.Utils.Results;

namespace vCloud.Utils
{
    public class LoginEventArgs : EventArgs
    {
        public bool LoginCompleted { get; set; }
    }

    public class NotificationLoadEventArgs : EventArgs
    {
        public NotificationResult Notifications { get; set; }

        // Stays true unless the notifications came back.
        public bool HasError { get; set; } = true;
    }
}
