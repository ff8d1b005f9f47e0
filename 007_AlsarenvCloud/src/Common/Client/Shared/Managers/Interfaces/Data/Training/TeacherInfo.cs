/*
 * Describes a teacher on LocalDbModelBase, with name fields, small avatar bytes and an
 * introduction.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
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
