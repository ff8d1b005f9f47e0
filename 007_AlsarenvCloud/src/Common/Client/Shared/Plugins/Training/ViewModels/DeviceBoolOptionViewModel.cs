/*
 * Exposes a boolean parameter as an option with a bindable tooltip, and re-raises the Value change
 * notification whenever the parameter itself changes, so bindings also refresh when the parameter
 * is changed from outside this view model.
 */
using System;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class DeviceBoolOptionViewModel : BoolOptionViewModel
    {       
        string _toolTip;
        public string ToolTip
        {
            get => _toolTip;
            set
            {
                if (value != _toolTip)
                {
                    _toolTip = value;
                    OnPropertyChanged(()=>ToolTip);
                }
            }
        }
        public DeviceBoolOptionViewModel(BoolParameter parameter) : base(parameter)
        {
             // The handler is attached for the object's lifetime and is removed in DoDispose.
             Parameter.ValueChanged+=OnValueChanged;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(()=>Value);
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // The handler is detached after the base disposal, so Value notifications stop once
            // the object is disposed.
            Parameter.ValueChanged-=OnValueChanged;
        }
    }
}
