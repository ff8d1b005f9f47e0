/*
 * Notification payload linking a local message to the display name of its chat table.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class NotificationMessage : INotificationMessage
    {
        public LocalMessage LocalMessage { get; }

        public string ChatTableName { get; }

        public NotificationMessage(LocalMessage localMessage, string chatTableName)
        {
            LocalMessage = localMessage;
            ChatTableName = chatTableName;
        }
    }
}
