/*
 * Bindable view model for the scan view layout that holds one flag, IsLableVisible. Its setter
 * raises PropertyChanged only when the value actually changes.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Mobile.ViewModel
{
    public class ScanViewLayoutViewModel : IUS.Common.Client.ViewModels.ViewModel
    {
        private bool _isLableVisible;

        public bool IsLableVisible
        {
            get => _isLableVisible;
            set
            {
                if (_isLableVisible == value)
                {
                    return;
                }

                _isLableVisible = value;
                OnPropertyChanged("IsLableVisible");
            }
        }
    }
}
