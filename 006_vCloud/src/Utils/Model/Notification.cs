/*
 * Notification holds one notification's type id, resource id, user id, message and link as public
 * string fields.
 */
namespace vCloud.Utils.Model
{
    public class Notification
    {
        /// <summary>
        /// The type id is kept as a string, which matches what
        /// CancelNotificationTypes.IsCancelledNotification takes.
        /// </summary>
        public string NotificationTypeId;
        public string ResourceId;
        public string UserId;
        public string Message;
        public string Link;
    }
}
