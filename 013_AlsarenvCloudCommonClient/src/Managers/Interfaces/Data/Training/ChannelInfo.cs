/*
 * Describes one channel by its identifier, the URLs to push to and pull from, and a
 * ChannelDescription, all fixed at construction. IsActive is the only value that can change later;
 * ApplyCourseResult and LocalCourse hold instances of this type.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class ChannelInfo
    {
        public string ChannelId { get; }

        public string PushUrl { get; }

        public string PullUrl { get; }

        public ChannelDescription Description { get; }

        public bool IsActive { get; set; }

        public ChannelInfo(string channelId, string pushUrl, string pullUrl,
            ChannelDescription description,
            bool isActive)
        {
            this.ChannelId = channelId;
            this.PushUrl = pushUrl;
            this.PullUrl = pullUrl;
            this.Description = description;
            this.IsActive = isActive;

            this.PullUrl = pullUrl;
        }
    }
}
