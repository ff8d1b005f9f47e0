/*
 * Internal result carrying a page of AppointmentMessage entries and a total count.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 查看预约会诊请求返回结果
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindAppointmentsResult)]
    internal class FindAppointmentsResult : DictionaryMessage
    {
        #region Members

        /// <summary>
        /// Each element is read under the AppointmentMessage item tag inside the Appointments
        /// container tag.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.Appointments, RemoteDiagnosisTagsId.AppointmentMessage)]
        public IReadOnlyList<AppointmentMessage> AppointmentsMessages { get; set; }

        /// <summary>
        /// Sent under its own tag, independent of the list length.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.TotalCount)]
        public int TotalCount { get; set; }

        #endregion

        #region Methods
        public static FindAppointmentsResult Convert(Message message)
        {
            return ConvertToMessage<FindAppointmentsResult>(message);
        }
        #endregion
    }
}
