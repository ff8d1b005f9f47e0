/*
 * Patient-info entry for the patient's gender, holding a GenderType value under the "Gender"
 * label, with PatientInfoType.PatientGender as its info type.
 */
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class GenderPatientInfoViewModel : PatientInfoViewModel<GenderType>
    {
        public GenderPatientInfoViewModel ()
            : base("Gender")
        {
            PatientInfoType = PatientInfoType.PatientGender;
        }
    }
}
