using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces
{
    /// <summary>
    /// Contract of a view model.
    /// </summary>
    public interface IAddFollowUpRecordViewModel : IPageViewModel
    {
    }
}
