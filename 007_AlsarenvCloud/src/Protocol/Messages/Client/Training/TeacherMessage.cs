using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

#if MobileApp
using IMessage = Alsaren.IUS.Common.Transfer.Message;
#endif

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    #region class TeacherMessage : DictionaryMessage

    /// <summary>
    /// Represents the teacher messages.
    /// </summary>
    [MessageClass(TrainingTagId.TeacherMessage)]
    internal class TeacherMessage : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the teacher Id.
        /// </summary>
        [MessageMember(TrainingTagId.TeacherId)]
        public string TeacherId { get; set; }

        /// <summary>
        /// Gets or sets the name of the teacher.
        /// <para>Name is an <see cref="string"/> that is the name of the teacher.</para>
        /// </summary>
        [MessageMember(TrainingTagId.TeacherName)]
        public string TeacherName { get; set; }



        /// <summary>
        /// Gets or sets the nick Name
        /// </summary>
        [MessageMember(TrainingTagId.NickName)]
        public string NickName { get; set; }


        /// <summary>
        /// Gets or sets the Last Name
        /// </summary>
        [MessageMember(TrainingTagId.LastName)]
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets the Introduction.
        /// </summary>
        [MessageMember(TrainingTagId.Introduction)]
        public string Introduction { get; set; }
        #endregion

        [MessageMember(TrainingTagId.FirstName)]
        private string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the teacher avatar.
        /// <para>Avatar is an <see cref="byte"/> array that is the teacher avatar.</para>
        /// </summary>
        [MessageMember(TrainingTagId.SmallAvatar)]
        public byte[] SmallAvatar { get; set; }


        #region Static Methods

        /// <summary>
        /// According to the base message instance to create the current message object.
        /// </summary>
        /// <param name="message">The base message instance.</param>
        /// <returns>The instance of <see cref="TeacherMessage"/>.</returns>
        public static TeacherMessage Convert(IMessage message)
        {
            return ConvertToMessage<TeacherMessage>(message);
        }

        #endregion
    }

    #endregion
}
