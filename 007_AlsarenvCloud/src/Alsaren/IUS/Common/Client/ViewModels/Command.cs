/*
 * ICommand implementation that delegates to a supplied action, gated first by IsEnabled and then
 * by the optional predicate. Execute checks CanExecute again, so a bound control that ignored
 * CanExecute still cannot run a disabled command.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Client.ViewModels
{
    public abstract class Command : ViewModel, ICommand
    {
        private readonly Action<object> _executeAction;
        private readonly Func<object, bool> _canExecuteFunc;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// A null execute action is rejected up front with NullReferenceException; a null predicate
        /// means the command can always run while enabled.
        /// </summary>
        protected Command(Action<object> executeAction, Func<object, bool> canExecuteFunc = null)
        {
            if (executeAction == null)
            {
                throw new NullReferenceException("Execute Action can not be null");
            }

            _executeAction = executeAction;
            _canExecuteFunc = canExecuteFunc;
        }

        public bool CanExecute(object parameter)
        {
            if (!IsEnabled)
                return false;

            if (_canExecuteFunc != null)
            {
                return _canExecuteFunc(parameter);
            }
            return true;
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                Logger.WriteLineInfo($"Execute Command with description {Description}");
                _executeAction(parameter);
            }
        }

        public virtual void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Toggling IsEnabled changes what CanExecute returns, so CanExecuteChanged is raised
        /// before the base change handling runs.
        /// </summary>
        protected override void OnIsEnabledChanged()
        {
            OnCanExecuteChanged();
            base.OnIsEnabledChanged();
        }
    }
}
