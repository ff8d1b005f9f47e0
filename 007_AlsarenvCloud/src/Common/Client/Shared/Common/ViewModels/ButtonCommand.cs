/*
 * Subclasses Command for buttons, passing the execute and can-execute delegates to the base and
 * storing a description text.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.ViewModels
{
    using System;

    public class ButtonCommand : Command
    {
        public ButtonCommand(Action<object> executeAction, string description = "", Func<object, bool> canExecuteFunc = null) : base(executeAction, canExecuteFunc)
        {
            Description = description;
        }
    }
}
