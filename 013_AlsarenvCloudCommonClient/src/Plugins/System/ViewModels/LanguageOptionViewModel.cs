/*
 * Language option that asks for confirmation before changing. Only an OK answer stores the new
 * value, raises the change and, when AutoSave is on, saves the common settings. Cancel leaves the
 * parameter unchanged. Carotid OEM builds limit the choices to Chinese and English.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	public class LanguageOptionViewModel : EnumStringOptionViewModel
    {
        public string Value
        {
            get => Parameter.Value;
            set
            {
                if (this.Parameter.Value != value)
                {
                    if (AppManager.Instance.GetManager<IUIManager>().ShowMessageBox("Warning", "ConfirmChangeLanguage", MessageBoxButtonEnum.OKCancel) == 
                        MessageBoxResult.OK)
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
            // Other builds keep whatever Options the base constructor set.
            if (AppManager.Instance.GetManager<IPlatformManager>().IsCarotidOem)
            {
                Options = new List<string>() { "Chinese", "English" };
            }
        }
    }
}
