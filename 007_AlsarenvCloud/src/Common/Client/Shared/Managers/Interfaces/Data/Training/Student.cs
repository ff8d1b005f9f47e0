/*
 * Holds a training student's id, name, speaking and assistant flags, and small avatar bytes.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class Student
    {
        public string StudentId { get; set; }

        public string Name { get; set; }

        public bool IsNoSpeaking { get; set; }

        public bool IsAssistant { get; set; }

        public byte[] SmallAvatar { get; set; }
    }
}
