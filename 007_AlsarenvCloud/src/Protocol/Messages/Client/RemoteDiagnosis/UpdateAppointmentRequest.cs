/*
 * Sends the whole set of appointment fields in one request: patient details, history and primary
 * diagnosis, the target hospital and expert, the appointment date, inspection items, device model
 * and terminal id. Id and PatientId are separate string fields under separate tags.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 更新预约请求
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.UpdateAppointmentRequest)]
    public class UpdateAppointmentRequest : ClientRequestMessage
    {
        #region Members

        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Name)]
        public string Name { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Gender)]
        public GenderType Gender { get; set; }

        /// <summary>
        /// Age is a string, separate from Birthday; nothing here derives one from the other.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Age)]
        public string Age { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PatientId)]
        public string PatientId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ContactInfo)]
        public string ContactInfo { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.History)]
        public string History { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PrimaryDiagnosis)]
        public string PrimaryDiagnosis { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.HospitalId)]
        public string HospitalId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ExpertId)]
        public string ExpertId { get; set; }

        /// <summary>
        /// AppointDate is nullable, so the date can be left out as null. Birthday is a plain
        /// DateTime and stays at default(DateTime) when not assigned.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.AppointDate)]
        public DateTime? AppointDate { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InspectionItems)]
        public string InspectionItems { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.DeviceModel)]
        public string DeviceModel { get; set; }

        /// <summary>
        /// Unlike AppointDate, Birthday cannot carry null.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Birthday)]
        public DateTime Birthday { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.TerminalId)]
        public string TerminalId { get; set; }

        #endregion

        #region Methods

        public static UpdateAppointmentRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateAppointmentRequest>(message);
        }

        #endregion
    }
}
