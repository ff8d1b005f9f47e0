using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    /// <summary>
    /// One tab of a tab control page; its Description is the tab header.
    /// </summary>
    public abstract class TabItemViewModel : BasePageViewModel
    {
        private bool _active;

        /// <summary>
        /// True while the tab is the selected one of its tab control.
        /// </summary>
        public bool Active
        {
            get => _active;
            set
            {
                if (_active != value)
                {
                    _active = value;
                    OnActiveChanged();
                    OnPropertyChanged(() => Active);
                }
            }
        }

        protected TabItemViewModel(string description = "")
        {
            Description = description;
        }

        protected virtual void OnActiveChanged()
        {
        }
    }
}
