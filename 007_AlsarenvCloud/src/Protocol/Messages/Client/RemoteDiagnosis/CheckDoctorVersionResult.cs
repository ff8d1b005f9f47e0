/*
 * Holds two booleans, IsOnline and IsValidVersion. Unlike the request side, this class derives
 * directly from DictionaryMessage rather than from ClientRequestMessage.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 医生端版本检查请求返回结果
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CheckDoctorVersionResult)]
    public class CheckDoctorVersionResult : DictionaryMessage
    {
        #region Members
        /// <summary>
        /// 是否在线
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.IsOnline)]
        public bool IsOnline { get; set; }

        /// <summary>
        ///是否是有效版本
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.IsValidVersion)]
        public bool IsValidVersion { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Builds this typed view from a received Message through ConvertToMessage.
        /// </summary>
        public static CheckDoctorVersionResult Convert(Message message)
        {
            return ConvertToMessage<CheckDoctorVersionResult>(message);
        }

        #endregion
    }
}
