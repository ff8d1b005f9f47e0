/*
 * Sends the value stored under the "Click" key as a one-count API call for the parent's path each
 * time ClickButtonCommand runs.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions
{
    public class ClickActionViewModel : ActionViewModel
    {
        private object _arg;

        /// <summary>
        /// ClickButtonCommand
        /// </summary>
        public ButtonCommand ClickButtonCommand { get; private set; }

        public ClickActionViewModel (ApiInfoViewModel parent, Dictionary<string, object> valuesMap) : base(parent, valuesMap)
        {
            _arg = valuesMap[ActionFactory.KeyClick];
            ClickButtonCommand = new ButtonCommand(OnClickButtonCommandExecute, ActionFactory.KeyClick);
        }

        /// <summary>
        /// There is no IsProcessing check here, so every click raises its own call and no countdown
        /// is started.
        /// </summary>
        private void OnClickButtonCommandExecute(object obj)
        {
            TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, _arg, 1));
        }
    }
}
