/*
 * Base view model adding change-notifying Description, IsVisible and IsEnabled properties and a
 * once-only Dispose. Setters notify only when the value actually differs, and the visibility and
 * enabled setters first call a virtual hook that subclasses can override. Dispose runs the virtual
 * DoDispose at most once; subclasses override DoDispose to detach their event handlers.
 */
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.IUS.Common.Client.ViewModels
{
    public abstract class ViewModel : NotificationObject, IViewModel
    {
        private string _description;
        /// <summary>
        /// Visibility and enabled state both start true, so a new view model is shown and usable
        /// until told otherwise.
        /// </summary>
        private bool _isVisible = true;
        private bool _isEnable = true;
        private bool _isDisposed;        

        public string Description
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged(() => Description);
                }
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    // The hook runs after the field is stored but before PropertyChanged, so it
                    // reads the new value.
                    OnIsVisible();
                    OnPropertyChanged(() => IsVisible);
                }
            }
        }

        public bool IsEnabled
        {
            get => _isEnable;
            set
            {
                if (_isEnable != value)
                {
                    _isEnable = value;
                    OnIsEnabledChanged();
                    OnPropertyChanged(() => IsEnabled);
                }
            }
        }

        protected virtual void OnIsEnabledChanged()
        {
        }

        protected virtual void OnIsVisible()
        {
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            // The flag is set only after DoDispose returns, so if DoDispose throws, a later
            // Dispose call runs it again.
            DoDispose();
            _isDisposed = true;
        }

        protected virtual void DoDispose()
        {
        }
    }
}
