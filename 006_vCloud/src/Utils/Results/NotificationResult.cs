/*
 * NotificationResult carries a page of user notifications: the usual message, code and success
 * flag, the entries and a totalRecord count. Each UserNotificationList instance holds one entry,
 * despite its name. It records the seen flag, platform and type ids, the target user and resource,
 * and sent and expiry times stored as longs.
 */
using System.Collections.Generic;

namespace vCloud.Utils.Results
{
    public class NotificationResult
    {
        public string operationMessage { get; set; }

        public int operationCode { get; set; }

        public bool success { get; set; }

        public List<UserNotificationList> userNotificationList { get; set; }

        /// <summary>
        /// totalRecord is a separate number from the list, so it can differ from
        /// userNotificationList.Count.
        /// </summary>
        public int totalRecord { get; set; }

        public class UserNotificationList
        {
            public string id { get; set; }

            public long sentDate { get; set; }

            public bool isseen { get; set; }

            public string message { get; set; }

            public int platformId { get; set; }

            public int notificationTypeId { get; set; }

            public long expireDate { get; set; }

            public string userId { get; set; }

            public string resourceId { get; set; }
        }

        
    }
}
