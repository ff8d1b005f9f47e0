/*
 * Base view model for a teaching tab item. The constructor fetches the UI, teaching and platform
 * managers once from the application-wide manager registry, and subclasses reach them through the
 * protected properties. InitData and Clear are empty hooks that a subclass overrides to load and
 * release its tab data.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Account;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Message;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class AbstractTeachingTabItemViewModel : TabItemViewModel
    {
        protected ITeachingManager TeachingManager { get; }

        protected IPlatformManager PlatformManager { get; }

        protected IUIManager UIManager { get; }

        /// <summary>
        /// The class isn't declared abstract, but with this protected constructor only subclasses
        /// can create it; actionDescription is handed on to TabItemViewModel.
        /// </summary>
        protected AbstractTeachingTabItemViewModel(string actionDescription) : base(actionDescription)
        {
            UIManager = AppManager.Instance.GetManager<IUIManager>();
            TeachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        public virtual void InitData()
        {
        }

        public virtual void Clear()
        {

        }
    }
}
