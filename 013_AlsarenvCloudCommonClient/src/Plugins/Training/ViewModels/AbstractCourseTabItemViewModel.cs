/*
 * An abstract base for a course tab. It resolves the UI, training and platform managers once at
 * construction and exposes two observable collections, one of course items and one of video
 * categories, for subclasses to fill and for views to bind. Subclasses decide whether categories
 * are shown, and they may override whether a return command is shown.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;


using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.Enums;

using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// 课程 Tab 抽象类
    /// </summary>
    public abstract class AbstractCourseTabItemViewModel : TabItemViewModel
    {

        protected ITrainingManager TrainingManager { get; }
        
        protected IPlatformManager PlatformManager { get; }

        protected IUIManager UIManager { get; }

        /// <summary>
        /// Both collections are created once in the constructor and never replaced, so bindings
        /// stay attached while their contents change.
        /// </summary>
        public ObservableCollection<AbstractTraningViewModel> Courses { get; }

        public ObservableCollection<VideoCategoryViewModel> Categories { get; }

        public virtual bool IsShowReturnCommand { get; set; }
        public abstract bool IsShowCategories { get; set; }
        protected AbstractCourseTabItemViewModel(string actionDescription) : base(actionDescription)
        {
            UIManager = AppManager.Instance.GetManager<IUIManager>();
            this.TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this.Courses = new ObservableCollection<AbstractTraningViewModel>();
            this.Categories = new ObservableCollection<VideoCategoryViewModel>();
        }

    }
}
