/*
 * Immutable title and content pair used for a notification message.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class NotificationMessageData
    {
        public string Title { get; }

        public string Content { get; }

        public NotificationMessageData(string title, string content)
        {
            Title = title;
            Content = content;
        }
    }
}
