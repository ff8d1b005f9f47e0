/*
 * Describes one media channel with its id, push and pull URLs and a protocol description, all
 * fixed at construction. IsActive is the only settable member, so the active state can change
 * without rebuilding the object.
 */
using Alsaren.vCloud.Protocol.Infrastructures;
using ChannelDescription = Alsaren.vCloud.Protocol.Infrastructures.ChannelDescription;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class ChannelInfo
    {
        public string ChannelId { get; }
        public string PushUrl { get; }
        public string PullUrl { get; }
        public ChannelDescription Description { get; }
        public bool IsActive { get; set; }


        public ChannelInfo(string channelId, string pushUrl, string pullUrl, ChannelDescription description, bool isActive)
        {
            ChannelId = channelId;
            PushUrl = pushUrl;
            PullUrl = pullUrl;
            Description = description;
            IsActive = isActive;
            PullUrl = pullUrl;
        }
    }
}
