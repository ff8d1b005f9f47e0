/*
 * Abstract base for a tab that lists courses as cells, with an optional set of video categories.
 * The constructor resolves the UI, training and platform managers from AppManager and creates
 * empty Courses and Categories collections. These are observable, so bound lists update as
 * subclasses add or remove items. Each subclass decides through the abstract IsShowCategories
 * whether the categories are shown.
 */
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.Exceptions;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Resources;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Menus;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    /// <summary>
    /// 课程Cell列表
    /// </summary>
    public abstract class AbstractCourseTabItemViewModel : TabItemViewModel
    {
        public abstract bool IsShowCategories { get; set; }

        protected ITrainingManager TrainingManager { get; }
        protected IPlatformManager PlatformManager { get; }
        protected IUIManager UIManager { get; }

        /// <summary>
        /// Getter-only and created once, so bindings stay attached; change the contents, not the
        /// reference.
        /// </summary>
        public ObservableCollection<AbstractTraningViewModel> Courses { get; }
        public ObservableCollection<VideoCategoryViewModel> Categories { get; }

        protected AbstractCourseTabItemViewModel(string actionDescription) : base(actionDescription)
        {
            UIManager = AppManager.Instance.GetManager<IUIManager>();
            TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Courses = new ObservableCollection<AbstractTraningViewModel>();
            Categories = new ObservableCollection<VideoCategoryViewModel>();
        }
    }
}
