/*
 * Reply to the users-by-organization request, shaped like GetDiagnosisDoctorsSuccess: it uses the
 * same DiagnosisDoctors and DiagnosisDoctor tags, the same DiagnosisDoctorMessage items and a
 * TotalCount, but under a different class tag.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetUsersByOrganizationSuccess)]
    class GetUsersByOrganizationSuccess:DictionaryMessage
    {
        [MessageListMember(WorkOrderTagId.DiagnosisDoctors, WorkOrderTagId.DiagnosisDoctor)]
        public IReadOnlyList<DiagnosisDoctorMessage> DiagnosisDoctors { get; set; }

        [MessageMember(WorkOrderTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static GetUsersByOrganizationSuccess Convert(Message message)
        {
            return ConvertToMessage<GetUsersByOrganizationSuccess>(message);
        }
    }
}
