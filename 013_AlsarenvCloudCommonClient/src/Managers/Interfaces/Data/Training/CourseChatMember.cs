/*
 * One member of a course chat: user id, name, the IsNoSpeaking flag, course role and small avatar
 * bytes.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseChatMember
    {
        public string UserId { get; set; }

        public string Name { get; set; }

        public bool IsNoSpeaking { get; set; }

        public CourseRole CourseRole { get; set; }

        public byte[] SmallAvatar { get; set; }
    }
}
