/*
 * Wraps one ReportPathInfo for binding. Each real change to the default flag or the path is
 * written into the wrapped object and persisted right away through ISystemManager.SaveUserSetting.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public class ReportPathInfoViewModel : ViewModel
    {
        private readonly ReportPathInfo _reportPathInfo;

        public ReportPathInfoViewModel(ReportPathInfo reportPathInfo)
        {
            _reportPathInfo = reportPathInfo;
        }

        public bool IsDefault
        {
            get { return _reportPathInfo.IsDefault; }
            // ReportStoragePathOptionViewModel sets this when the selection moves. Assigning the
            // current value neither writes nor saves.
            set
            {
                if(_reportPathInfo.IsDefault!=value)
                {
                    _reportPathInfo.IsDefault = value;
                    SaveValue();
                }
            }
        }

        public string OrganizationName
        {
            get { return _reportPathInfo.OrganizationName; }
        }

        public string Path
        {
            get { return _reportPathInfo.Path; }
            // Saves before raising the change notification, so bindings refresh only after the new
            // path is stored.
            set
            {
                if (_reportPathInfo.Path != value)
                {
                    _reportPathInfo.Path = value;
                    SaveValue();
                    OnPropertyChanged(()=> Path);
                }
            }
        }

        private void SaveValue()
        {
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            systemManager.SaveUserSetting();
        }
    }
}
