/*
 * Base for the background tabs. Subclasses supply Submit and SetBackBroundImage, and the
 * constructor stores the translated description key as Description.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public abstract class BaseBackgroundSettingViewModel : ViewModel
    {
        public abstract void Submit();
        public abstract void SetBackBroundImage(bool isConnect);
        public BaseBackgroundSettingViewModel(string description)
        {
            Description = TranslateHelper.Translate(description);
        }
    }
}
