/*
 * Sends the map's "Toggle" value when its command runs, unless the base busy countdown is still
 * running. The checked state mirrors whether the parent's display value is "Checked" and is
 * re-read on Update. Setting IsChecked from the view fires the command instead of storing the
 * value, so the view shows the server's state once it updates.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions
{
    public class ToggleActionViewModel : ActionViewModel
    {
        private object _arg;

        private bool _isChecked;

        public ButtonCommand ToggleButtonCommand { get; private set; }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                if (_isChecked != value)
                {
                    ToggleButtonCommand.Execute(null);
                    OnPropertyChanged(() => IsChecked);
                }
            }
        }

        public ToggleActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap)
            : base(parent, valuesMap)
        {
            _arg = valuesMap["Toggle"];
            _isChecked = string.Equals(parent.DisplayValue, "Checked");
            // Description is fixed from the initial state; Update does not change it.
            ToggleButtonCommand = new ButtonCommand(OnToggleButtonCommandExecute, "", null)
            {
                Description = (IsChecked ? "Opened" : "Closed")
            };
        }

        public override void Update()
        {
            base.Update();
            _isChecked = string.Equals(Parent.DisplayValue, "Checked");
            OnPropertyChanged(() => IsChecked);
        }

        private void OnToggleButtonCommandExecute(object obj)
        {
            // Presses made after a send are ignored until the next Update or the end of the
            // countdown.
            if (!IsProcessing)
            {
                DoProcessAction();
                TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, _arg, 1));
            }
        }
    }
}
