/*
 * Plain record of a student in training: id, name, small avatar bytes, and the IsNoSpeaking and
 * IsAssistant flags.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class Student
    {
        #region Public Properties
        public string StudentId { get; set; }

        public string Name { get; set; }

        public bool IsNoSpeaking { get; set; }

        public bool IsAssistant { get; set; }

        public byte[] SmallAvatar { get; set; }
        #endregion;
    }
}
