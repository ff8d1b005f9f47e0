/*
 * Turns the single "Click" entry into a button command. Every execution sends that value to the
 * API with count 1, with no busy check and no countdown.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions
{
    public class ClickActionViewModel : ActionViewModel
    {
        private object _arg;

        public ButtonCommand ClickButtonCommand { get; private set; }

        public ClickActionViewModel(ApiInfoViewModel parent, Dictionary<string, object> valuesMap)
            : base(parent, valuesMap)
        {
            // The factory builds this class only when "Click" is the map's one key, and this
            // lookup relies on that.
            _arg = valuesMap["Click"];
            ClickButtonCommand = new ButtonCommand(OnClickButtonCommandExecute, "Click", null);
        }

        private void OnClickButtonCommandExecute(object obj)
        {
            TaskHelper.RaiseExecuteApiEvent(Parent, new ExecuteApiEventArgs(Parent.Path, _arg, 1));
        }
    }
}
