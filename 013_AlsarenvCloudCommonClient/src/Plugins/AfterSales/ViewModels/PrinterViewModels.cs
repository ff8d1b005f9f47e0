/*
 * Items for the installed-printers list. The abstract base lets the list hold either a real
 * printer or the add-printer entry, and the wizard tells them apart by type. PrinterViewModel
 * copies its data from a PrinterInfo and exposes a selectable orientation and page size.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public abstract class PrinterItemViewModel : ViewModel
    {
        protected PrinterItemViewModel()
        {
        }
    }

    /// <summary>
    /// Carries no data; selecting it makes the wizard open the add-printer page instead of a
    /// configuration page.
    /// </summary>
    public class AddPrinterItemViewModel : PrinterItemViewModel
    {
        public AddPrinterItemViewModel()
        {
        }
    }

    public class PrinterViewModel : PrinterItemViewModel
    {
        public string Name { get; }
        /// <summary>
        /// Assigned straight from PrinterInfo, so these refer to the same list instances as the
        /// PrinterInfo.
        /// </summary>
        public List<string> PageOrientations { get; }
        public List<string> PageSizes { get; }
        private string _selectedOrientation;
        private string _selectedPageSize;
        public string SelectedOrientation
        {
            get
            {
                return _selectedOrientation;
            }
            set
            {
                if (_selectedOrientation != value)
                {
                    _selectedOrientation = value;
                    OnPropertyChanged(() => SelectedOrientation);
                }
            }
        }

        public string SelectedPageSize
        {
            get
            {
                return _selectedPageSize;
            }
            set
            {
                if (_selectedPageSize != value)
                {
                    _selectedPageSize = value;
                    OnPropertyChanged(() => SelectedPageSize);
                }
            }
        }
        /// <summary>
        /// Writes the backing fields directly, so construction raises no change notifications.
        /// IPAddress is set only for a NetworkPrinterInfo and stays null for other printers.
        /// </summary>
        public PrinterViewModel(PrinterInfo printerInfo)
        {
            if (printerInfo is NetworkPrinterInfo info)
            {
                IPAddress = info.IPAddress;
            }
            Manufacturer = printerInfo.Manufacturer;
            Name = printerInfo.Name;
            PageOrientations = printerInfo.PageOrientationList;
            PageSizes = printerInfo.PageSizeList;
            _selectedOrientation = printerInfo.PageOrientation;
            _selectedPageSize = printerInfo.PageSize;
        }

        public string Manufacturer { get; }
        public string IPAddress { get; }
    }
}
