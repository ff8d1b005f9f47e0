/*
 * One patient info field: its type, a name, and its value returned as an untyped object.
 */
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces
{
    public interface IPatientInfoViewModel
    {
        PatientInfoType PatientInfoType { get; set; }

        object GetValue();

        string Name { get; set; }
    }
}
