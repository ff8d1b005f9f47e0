/*
 * Result of a started course: a conversation id and the main ChannelData, both set once in the
 * constructor.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class StartedCourseChannelData
    {
        public string ConversationId { get; }

        public ChannelData MainChannel { get; }

        public StartedCourseChannelData(string conversationId, ChannelData mainChannel)
        {
            this.ConversationId = conversationId;
            this.MainChannel = mainChannel;
        }
    }
}
