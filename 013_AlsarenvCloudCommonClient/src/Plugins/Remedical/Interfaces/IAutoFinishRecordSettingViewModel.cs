using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces
{
    /// <summary>
    /// Contract of the view model AutoFinishRecordSettingViewModel.
    /// </summary>
    public interface IAutoFinishRecordSettingViewModel : IPageViewModel
    {
    }
}
