/*
 * Channel data for a started course: the conversation id and its main channel, both fixed at
 * construction.
 */
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class StartedCourseChannelData
    {
        public string ConversationId { get; }

        public ChannelData MainChannel { get; }

        public StartedCourseChannelData(string conversationId, ChannelData mainChannel)
        {
            ConversationId = conversationId;
            MainChannel = mainChannel;
        }
    }
}
