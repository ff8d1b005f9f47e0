/*
 * Carries interactive board JSON between subscribers; only JsonData can change later. Note the
 * constructor takes the recipient id before the chat subscriber id.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class InteractiveBoardInfo
    {
        public string SubscriberId { get; }

        public string ChatSubscriberId { get; }

        public string JsonData { get; set; }

        public string RecipientId { get; }

        public InteractiveBoardInfo(string subscriberId, string recipientId, string chatSubscriberId, string jsonData)
        {
            SubscriberId = subscriberId;
            ChatSubscriberId = chatSubscriberId;
            RecipientId = recipientId;
            JsonData = jsonData;
        }
    }
}
