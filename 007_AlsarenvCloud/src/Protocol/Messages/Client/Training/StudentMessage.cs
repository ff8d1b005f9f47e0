using Alsaren.IUS.Common.Transfer;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class StudentMessage : DictionaryMessage

    /// <summary>
    /// Represents the student message.
    /// </summary>
    [MessageClass(TrainingTagId.StudentMessage)]
    internal class StudentMessage : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the student Id.
        /// </summary>
        [MessageMember(TrainingTagId.StudentId)]
        public string StudentId { get; set; }


        /// <summary>
        /// Gets or sets the name of the student.
        /// <para>Name is an <see cref="string"/> that is the name of the student.</para>
        /// </summary>
        [MessageMember(TrainingTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the student no speaking.
        /// </summary>
        [MessageMember(TrainingTagId.IsNoSpeaking)]
        public bool IsNoSpeaking { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current student is an assistant.
        /// </summary>
        [MessageMember(TrainingTagId.IsAssistant)]
        public bool IsAssistant { get; set; }

        /// <summary>
        /// Gets or sets the student avatar.
        /// <para>Avatar is an <see cref="byte"/> array that is the student avatar.</para>
        /// </summary>
        [MessageMember(TrainingTagId.SmallAvatar)]
        public byte[] SmallAvatar { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="StudentMessage"/>.</returns>
        public static StudentMessage Convert(IMessage message)
        {
            return ConvertToMessage<StudentMessage>(message);
        }

        #endregion
    }

    #endregion
}
