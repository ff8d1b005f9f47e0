/*
 * Stores one remote consultation as a local database model: patient details, doctor and expert,
 * the primary and central hospitals, appointment and creation times, state, queuing number and
 * terminal. Two computed properties prepare text for display: a birthday description and the model
 * taken from the linked terminal.
 */
using System;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation
{
    public class ConsultationRecord : LocalDbModelBase
    {
        public string PatientName { get; set; }

        public GenderType PatientGenderType { get; set; }

        public string PatientAge { get; set; }

        public string PatientID { get; set; }

        public DateTime PatientBirthday { get; set; }

        /// <summary>
        /// Year 1 is the default DateTime, so an unset birthday shows the translated "NotFilled"
        /// text instead of "0001-01-01".
        /// </summary>
        public string PatientBirthdayDescription => PatientBirthday.Year == 1 ? TranslateHelper.Translate("NotFilled") : PatientBirthday.ToString("yyyy-MM-dd");

        public string DeviceModel { get; set; }

        /// <summary>
        /// Comes from TerminalInfo, not from DeviceModel, and is null when no terminal is attached.
        /// </summary>
        public string DeviceModelDescription => TerminalInfo?.Model;

        public string PatientContactInfo { get; set; }

        public string PatientPastHistory { get; set; }

        public string PatientDiagnosis { get; set; }

        public DoctorInfo DoctorInfo { get; set; }

        public DoctorInfo ExpertInfo { get; set; }

        public OrganizationInfo PrimaryHosptial { get; set; }

        public OrganizationInfo CentralHospital { get; set; }

        public string ConsultationNumber { get; set; }

        public DateTime AppointmentTime { get; set; }

        public DateTime CreateTime { get; set; }

        public string CheckPoint { get; set; }

        public ConsultationState State { get; set; }

        public string QueuingNumber { get; set; }

        public TerminalInfo TerminalInfo { get; set; }
    }
}
