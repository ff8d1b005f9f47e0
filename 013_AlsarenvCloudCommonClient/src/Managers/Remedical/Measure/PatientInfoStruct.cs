/*
 * Data contract carrying patient and exam details. Only the properties marked DataMember are
 * serialized, and age is kept as text beside an optional birthday.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical.Measure
{
    [DataContract]
    public class PatientInfoStruct
    {
        private DateTime? _patientBirthDay;

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string PatientId { get; set; }

        [DataMember]
        public string PatientName { get; set; }

        [DataMember]
        public string PatientGender { get; set; }

        [DataMember]
        public string PatientPhone { get; set; }

        /// <summary>
        /// Nullable, so a missing birthday stays null rather than taking a default date.
        /// </summary>
        [DataMember]
        public DateTime? PatientBirthday { get; set; }

        [DataMember]
        public string PatientAge { get; set; }

        [DataMember]
        public string ExamPhysician { get; set; }

        [DataMember]
        public string MedicalHistory { get; set; }

        /// <summary>
        /// Not nullable, so an unset value serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreateTime { get; set; }

        [DataMember]
        public bool IsAutomaticForwarding { get; set; }
    }
}
