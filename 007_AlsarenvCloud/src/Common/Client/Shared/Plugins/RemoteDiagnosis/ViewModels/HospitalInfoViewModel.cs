/*
 * Holds a hospital's identifier and name as HospitalId and HopspitalName; the constructor sets
 * both, and both stay writable afterwards.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public class HospitalInfoViewModel : ViewModel
    {
        public string HospitalId { get; set; }
        public string HopspitalName { get; set; }
        public HospitalInfoViewModel(string id, string name)
        {
            HospitalId = id;
            HopspitalName = name;
        }
    }
}
