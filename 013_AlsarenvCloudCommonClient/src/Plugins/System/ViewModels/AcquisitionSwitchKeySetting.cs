/*
 * Offers two switch-key options for an enumerated string parameter and, whenever this setting's
 * value changes, moves a paired setting of the same type onto the opposite option.
 */
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    /// <summary>
    /// 采集套图开关键
    /// </summary>
    public class AcquisitionSwitchKeySetting: EnumStringOptionViewModel
    {
        /// <summary>
        /// 采集套图开关键
        /// </summary>
        public AcquisitionSwitchKeySetting acquisitionSwitchKeySetting { get; set; }
       public List<string> _listOptions=new List<string>
       {
            "SwitchLeft",
            "SwitchRight",
       };
        public AcquisitionSwitchKeySetting(EnumStringParameter parameter) : base(parameter)
        {

            Options = _listOptions;
        }
        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get
            {
                return Parameter.Value;
            }
            set
            {
                if (Parameter.Value != value)
                {
                    Parameter.Value = value;
                    // Runs before the change notification and the optional save, so the paired
                    // setting is already updated by then; it reads the paired setting, which must
                    // be assigned before Value is changed.
                    SetConfiguration();
                    OnPropertyChanged(() => Value);
                    if (AutoSave)
                    {
                        SaveValue();
                    }
                }
            }
        }
        public  void  SetConfiguration()
        {
            // Picks the first option not equal to the new value: "SwitchLeft" gives the paired
            // setting "SwitchRight", and a value outside the list gives "SwitchLeft".
            acquisitionSwitchKeySetting.Value = _listOptions.FirstOrDefault(a=>a!= Value);
        }
    }
}
