/*
 * A Command that also carries a button label and a display Style; the Style setter raises a change
 * notification on every assignment, even when the value is unchanged.
 */
using System;

namespace Alsaren.IUS.Common.Client.ViewModels
{
    public class ButtonCommand : Command
    {
        private ButtonStyle _style = ButtonStyle.Default;
        
        public ButtonStyle Style
        {
            get => _style;
            set
            {
                _style = value;
                OnPropertyChanged(() => Style);
            }
        }
        
        public ButtonCommand(Action<object> executeAction, string description = "", Func<object, bool> canExecuteFunc = null) : base(executeAction, canExecuteFunc)
        {
            Description = description;
        }
    }
}
