/*
 * Local record of a teacher's names, small avatar bytes and introduction, with the Id inherited
 * from LocalDbModelBase.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class TeacherInfo : LocalDbModelBase
    {
        public string Name { get; set; }
        public string NickName { get; set; }
        public string FullName { get; set; }
        public byte[] SmallAvatar { get; set; }
        public string Introduction { get; set; }
    }
}
