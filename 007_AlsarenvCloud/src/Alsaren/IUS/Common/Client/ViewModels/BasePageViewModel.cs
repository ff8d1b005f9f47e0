/*
 * Base for page view models: its CloseCommand goes through the overridable OnExecuteClose to raise
 * ClosedRequest, and IsBusy notifies bindings only when the value actually changes.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.IUS.Common.Client.ViewModels
{
    public abstract class BasePageViewModel : ViewModel, IPageViewModel
    {
        private bool _isBusy;

        public event EventHandler ClosedRequest;
        public event EventHandler MinimizedRequest;

        public ButtonCommand CloseCommand { get; }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        protected BasePageViewModel()
        {
            CloseCommand = new ButtonCommand(OnExecuteClose, "Close");
        }

        public virtual bool CanLeave()
        {
            return true;
        }

        /// <summary>
        /// Subclasses override this to record a result before closing; they must call the base to
        /// still raise ClosedRequest.
        /// </summary>
        protected virtual void OnExecuteClose(object o)
        {
            OnClosedRequest();
        }

        protected virtual void OnClosedRequest()
        {
            ClosedRequest?.Invoke(this, EventArgs.Empty);
        }
    }
}
