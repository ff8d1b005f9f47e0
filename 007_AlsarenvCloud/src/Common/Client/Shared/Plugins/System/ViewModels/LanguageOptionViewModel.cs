/*
 * Language choice option whose setter asks the user to confirm before changing the parameter. On
 * the carotid OEM platform it narrows the choices to two languages.
 */
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public class LanguageOptionViewModel : EnumStringOptionViewModel
    {
        public string Value
        {
            get
            {
                return Parameter.Value;
            }
            set
            {
                // Cancelling the dialog leaves Parameter.Value unchanged and raises no change
                // notification.
                if (Parameter.Value != value)
                {
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    if (uiManager.ShowMessageBox("Warning", "ConfirmChangeLanguage", MessageBoxButtonEnum.OkCancel) == MessageBoxResult.Ok)
                    {
                        Parameter.Value = value;
                        OnPropertyChanged(() => Value);
                        // The language is stored with the common settings, which SaveValue does
                        // not write for its section.
                        if (AutoSave)
                        {
                            AppManager.Instance.GetManager<ISystemManager>().SaveUserCommonSetting();
                        }
                    }
                }
            }
        }

        public LanguageOptionViewModel(EnumStringParameter parameter)
            : base(parameter)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // This overwrites Options after the base constructor has run, so only these two values
            // can be picked on this platform.
            if (platformManager.IsCarotidOem)
            {
                Options = new global::System.Collections.Generic.List<string>() {"Chinese", "English" };
            }
        }
    }
}
