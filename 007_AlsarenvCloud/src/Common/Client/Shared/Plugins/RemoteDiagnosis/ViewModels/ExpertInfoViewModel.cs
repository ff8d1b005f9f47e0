/*
 * Holds an expert's identifier and name for display; the constructor sets both, and both stay
 * writable afterwards.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels 
{
    public class ExpertInfoViewModel : ViewModel
    {
        public string ExpertId { get; set; }
        public string ExpertName { get; set; }
        public ExpertInfoViewModel(string id, string name)
        {
            ExpertId = id;
            ExpertName = name;
        }
    }
}
