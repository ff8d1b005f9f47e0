/*
 * Internal request that changes only the state of the appointment identified by Id. It sends a
 * ConsultationState value instead of the full record that UpdateAppointmentRequest carries.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 更新预约状态请求
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.UpdateAppointmentStateRequest)]
    internal class UpdateAppointmentStateRequest : ClientRequestMessage
    {
        #region Members

        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// State is a non-nullable ConsultationState, so it cannot be null.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.State)]
        public ConsultationState State { get; set; }

        #endregion

        #region Methods

        public static UpdateAppointmentStateRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateAppointmentStateRequest>(message);
        }

        #endregion
    }
}
