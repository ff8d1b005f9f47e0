using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 专家信息
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.ExpertInfo)]
    public class ExpertInfoMessage : DictionaryMessage
    {
        #region Properties

        /// <summary>
        /// ID
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// FullName
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.LastName)]
        public string FullName { get; set; }

        /// <summary>
        /// FirstName
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.FirstName)]
        public string FirstName { get; set; }

        #endregion

        #region Methods
        // Members the newer client reads.
        [MessageMember(RemoteDiagnosisTagsId.ElectronSignUrl)]
        public string ElectronSignUrl { get; set; }

        /// <summary>
        /// Rebuilds an expert entry from a received message; the property tags decide which fields
        /// are filled, so FullName is read from the LastName tag and FirstName from its own tag.
        /// </summary>
        public static ExpertInfoMessage Convert(Message message)
        {
            // FullName is carried under the LastName tag rather than a tag of its own.
            return ConvertToMessage<ExpertInfoMessage>(message);
        }

        #endregion
    }
}
