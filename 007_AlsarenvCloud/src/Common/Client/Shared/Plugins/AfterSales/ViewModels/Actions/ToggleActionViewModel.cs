/*
 * Sends the value under the "Toggle" key as a one-count API call when its command runs.
 * IsProcessing then stays set until Update reports the parent's new state or the base countdown
 * ends.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions
{
    public class ToggleActionViewModel : ActionViewModel
    {
        private object _arg;
        private bool _isChecked;

        /// <summary>
        /// Toggle button command
        /// </summary>
        public ButtonCommand ToggleButtonCommand { get; private set; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked != value)
                {
                    // Setting IsChecked does not store the value; it runs the command, and the
                    // field changes only when Update reads the parent's DisplayValue.
                    ToggleButtonCommand.Execute(null);
                    OnPropertyChanged(() => IsChecked);
                }
            }
        }

        public ToggleActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap) : base(parent, valuesMap)
        {
            _arg = valuesMap[ActionFactory.KeyToggle];
            // True only when DisplayValue equals "Checked" exactly; the Description chosen here is
            // not updated afterwards.
            _isChecked = string.Equals(parent.DisplayValue, "Checked");
            ToggleButtonCommand = new ButtonCommand(OnToggleButtonCommandExecute)
            {
                Description = IsChecked ? "Opened" : "Closed"
            };
        }

        public override void Update()
        {
            base.Update();
            _isChecked = string.Equals(Parent.DisplayValue, "Checked");
            OnPropertyChanged(()=> IsChecked);
        }

        private void OnToggleButtonCommandExecute(object obj)
        {
            // Clicks while processing are dropped, so no second toggle call is sent until Update
            // or the countdown ends the processing state.
            if (IsProcessing) return;
            DoProcessAction();
            TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, _arg, 1));
        }
    }
}
