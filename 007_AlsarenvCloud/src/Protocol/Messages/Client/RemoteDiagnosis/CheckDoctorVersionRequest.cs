/*
 * Asks about a doctor client, identified only by DoctorId. It derives from ClientRequestMessage
 * rather than DictionaryMessage directly. CheckDoctorVersionResult holds the online and
 * valid-version flags.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 医生端版本检查请求
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CheckDoctorVersionRequest)]
    public class CheckDoctorVersionRequest : ClientRequestMessage
    {
        #region Members
        /// <summary>
        /// 医生端Id
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.DoctorId)]
        public string DoctorId { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to ConvertToMessage with this class as the target.
        /// </summary>
        public static CheckDoctorVersionRequest Convert(Message message)
        {
            return ConvertToMessage<CheckDoctorVersionRequest>(message);
        }

        #endregion
    }
}
