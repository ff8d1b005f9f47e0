/*
 * One patient info field: its type, a name, and an untyped value returned by GetValue.
 */
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces
{
    public interface IPatientInfoViewModel
    {
        PatientInfoType PatientInfoType { get; set; }

        object GetValue();

        string Name { get; set; }
    }
}
