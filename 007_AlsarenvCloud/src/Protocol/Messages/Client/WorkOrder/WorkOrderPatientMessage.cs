/*
 * Describes the patient on a work order: id, names, gender, birthday, nationality, address, an
 * image path and image bytes, and an expire date; Convert maps a received Message onto this type.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.WorkOrderPatient)]
    public class WorkOrderPatientMessage : DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.PatientId)]
        public string PatientId { get; set; }
        [MessageMember(WorkOrderTagId.FirstName)]
        public string FirstName { get; set; }
        [MessageMember(WorkOrderTagId.LastName)]
        public string LastName { get; set; }
        [MessageMember(WorkOrderTagId.GenderType)]
        public GenderType GenderType{ get; set; }
        /// <summary>
        /// Nullable, unlike every other DateTime member in these messages, so a missing birthday
        /// stays null rather than DateTime.MinValue; ExpireDate works the same way.
        /// </summary>
        [MessageMember(WorkOrderTagId.Birthday)]
        public DateTime? Birthday { get; set; }
        [MessageMember(WorkOrderTagId.Nationality)]
        public String Nationality { get; set; }
        [MessageMember(WorkOrderTagId.Address)]
        public string Address { get; set; }
        /// <summary>
        /// Holds a path, while Image below holds raw bytes; the two sit under separate tags and
        /// nothing here ties one to the other.
        /// </summary>
        [MessageMember(WorkOrderTagId.PatientImagePath)]
        public string ImagePath { get; set; }
        [MessageMember(WorkOrderTagId.PatientImage)]
        public byte[] Image { get; set; }
        [MessageMember(WorkOrderTagId.ExpireDate)]
        public DateTime? ExpireDate { get; set; }

        public static WorkOrderPatientMessage Convert(Message message)
        {
            return ConvertToMessage<WorkOrderPatientMessage>(message);
        }
    }
}
