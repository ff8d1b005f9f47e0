/*
 * Wraps delegates as an ICommand. Execute runs the stored action with the command parameter only
 * when CanExecute returns true, and a command with no predicate can always execute.
 */
using System;
using System.Windows.Input;

namespace Alsaren.vCloud.Common.Client.Common.Commands
{
    public class RelayCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        private readonly Action<object> _executeAction;
        private readonly Func<object, bool> _canExecute;

        /// <summary>
        /// This overload adapts its delegates to the object-taking form and ignores the parameter.
        /// A null predicate stays null, so CanExecute returns true.
        /// </summary>
        public RelayCommand(Action execute, Func<bool> canExecute = null)
            : this(p => execute(), canExecute == null ? null : p => canExecute())
        {
        }

        public RelayCommand(Action<object> executeAction, Func<object, bool> canExecute = null)
        {
            _executeAction = executeAction;
            _canExecute = canExecute;
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _executeAction(parameter);
            }
        }
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

    }
}
