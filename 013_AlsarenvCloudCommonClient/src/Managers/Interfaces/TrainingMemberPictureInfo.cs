/*
 * Holds a training member's id, avatar, name, chat role and text width, plus MoreMember, which
 * carries only a name.
 */
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class TrainingMember
    {
        public string MemberId { get; set; }
        public byte[] MemberSmallAvatar { get; set; }

        private string _memberName;
        public string MemberName
        {
            get
            {
                return _memberName;
            }
            set
            {
                _memberName = value;
                // Each name assignment sets TextWidth to 200 whatever the name's length; TextWidth
                // has no setter, so it stays 0 until a name is set.
                _textWidth = 200;
            }
        }

        private int _textWidth;
        public int TextWidth { get => _textWidth; }

        public TrainningRoleTypeInChatting TrainningRoleTypeInChatting { get; set; }
    }

    public class MoreMember
    {
        public string MemberName { get; set; }
    }
}
