/*
 * Wraps a BoolParameter as a bool option that also carries a settable ToolTip. Whenever the
 * underlying parameter reports ValueChanged, it raises change notification for Value, so bound
 * views refresh even when the parameter is changed from elsewhere.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class DeviceBoolOptionViewModel : BoolOptionViewModel
    {
        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                if (value != _toolTip)
                {
                    _toolTip = value;
                    OnPropertyChanged(()=> ToolTip);
                }
            }
        }

        public DeviceBoolOptionViewModel(BoolParameter parameter) : base(parameter)
        {
            Parameter.ValueChanged += OnValueChanged;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(()=>Value);
        }

        private string _toolTip;

        protected override void DoDispose()
        {
            base.DoDispose();
            // Detaching the handler on dispose stops the parameter's event from holding a
            // reference to this view model and notifying it after disposal.
            Parameter.ValueChanged -= OnValueChanged;
        }
    }
}
