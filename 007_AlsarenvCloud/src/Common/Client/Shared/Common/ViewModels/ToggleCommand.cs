/*
 * Extends a button command with a checked state; changing IsChecked raises IsCheckedChanged first,
 * then the property-changed notification, while the execute and can-execute delegates pass
 * unchanged to the base command.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    /// <summary>
    /// 可中立命令
    /// </summary>
    public class ToggleCommand : ButtonCommand
    {
        bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Assigning the current value again raises neither notification.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnIsCheckedChanged();
                    OnPropertyChanged(() => IsChecked);
                }
            }
        }
        public event EventHandler IsCheckedChanged;

        public ToggleCommand(Action<object> executeMethod, string description = null, Func<object, bool> canExecuteMethod = null) : base(executeMethod, description, canExecuteMethod)
        {
        }

        void OnIsCheckedChanged()
        {
            IsCheckedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
