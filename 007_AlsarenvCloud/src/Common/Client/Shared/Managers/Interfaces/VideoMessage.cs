/*
 * Internal message that pairs an integer status with a VideoContent payload.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    class VideoMessage
    {
        public int Status { get; set; }

        public VideoContent Content { get; set; }

    }
}
