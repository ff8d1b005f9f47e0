/*
 * Data holder for one follow-up visit row: ids, patient and doctor details, the time of the visit,
 * and an OpenCommand so each row can carry its own button.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class FollowUpVisitClientMessageClient
    {
        public string Id { get; set; }
        public string ConsultationRecordId { get; set; }


        public string PatientName { get; set; }

        public string PatientPhone { get; set; }

        public string GeneralCase { get; set; }

        public string ClinicalSituation { get; set; }

        public string Doctor { get; set; }

        public DateTime OccurredTime { get; set; }


        public ButtonCommand OpenCommand { get; set; }


    }
}
