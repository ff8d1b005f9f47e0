/*
 * Foot switch key option chosen from F1 to F12. Setting Value stores the key, calls
 * SetConfiguration and saves when AutoSave is on.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
	public class FootSwitchConfigurationOptionViewModel : EnumStringOptionViewModel
    {
        public string Value
        {
            get => Parameter.Value;
            set
            {
                if (Parameter.Value != value)
                {
                    this.Parameter.Value = value;
                    SetConfiguration();
                    OnPropertyChanged(() => Value);
                    if(this.AutoSave)
                    {
                        SaveValue();
                    }
                }
            }
        }

		/// <summary>
		/// Gives the linked footSwitchConfigurationOptionViewModel every key except the one held
		/// here. For example, picking F3 here leaves F1, F2 and F4 to F12 there.
		/// </summary>
		public void SetConfiguration()
		{
			List<string> list = new List<string> { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12" };
			list.Remove(Value);
            footSwitchConfigurationOptionViewModel.Options = list;
		}
		public FootSwitchConfigurationOptionViewModel footSwitchConfigurationOptionViewModel { get; set; }

        public FootSwitchConfigurationOptionViewModel(EnumStringParameter parameter)
            : base(parameter)
        {
			Options = new List<string>() { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12" };
		}
    }
}
