/*
 * Holds one flag, whether the normal search type is chosen for adding a printer; it starts as true
 * and raises PropertyChanged only when its value actually changes.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class AddPrinterViewModel : ViewModel
    {
        private bool _isNormalSearchType;

        public bool IsNormalSearchType
        {
            get => _isNormalSearchType;
            set
            {
                if (_isNormalSearchType == value)
                {
                    return;
                }
                _isNormalSearchType = value;
                OnPropertyChanged(() => IsNormalSearchType);
            }
        }
        public AddPrinterViewModel()
        {
            Description = "AddPrinter";
            // Assigned to the field directly, so no change notification fires during construction.
            _isNormalSearchType = true;
        }
    }
}
