/*
 * Binding holder for a hospital's id and name, both set by the constructor.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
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
