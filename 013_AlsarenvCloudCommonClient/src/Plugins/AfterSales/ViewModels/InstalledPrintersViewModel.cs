/*
 * Holds the installed-printer list, with an AddPrinterItemViewModel placeholder kept as the last
 * item. AddPrinter inserts each printer just before that placeholder. Reset removes everything
 * except the placeholder. RemovePrinter drops the first printer with a matching name and then
 * selects the placeholder.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class InstalledPrintersViewModel : ViewModel
    {
        private PrinterItemViewModel _selectedPrinter;

        public event EventHandler<PrinterItemViewModel> SelectedPrinterChanged;

        public ObservableCollection<PrinterItemViewModel> Printers { get; }

        public PrinterItemViewModel SelectedPrinter
        {
            get => _selectedPrinter;
            set
            {
                if (_selectedPrinter != value)
                {
                    _selectedPrinter = value;
                    // Listeners of SelectedPrinterChanged are notified before the PropertyChanged
                    // notification is raised.
                    SelectedPrinterChanged?.Invoke(this, _selectedPrinter);
                    OnPropertyChanged(() => SelectedPrinter);
                }
            }
        }

        public InstalledPrintersViewModel()
        {
            Description = "InstalledPrinters";
            Printers = new ObservableCollection<PrinterItemViewModel>();
            Printers.Add(new AddPrinterItemViewModel());
        }

        public void AddPrinter(PrinterInfo printerInfo)
        {
            // With two printers and the placeholder, Count is 3 and pos is 2, so the new printer
            // lands right before the placeholder.
            int pos = Printers.Count - 1; // Default AddPrinter item has already added in constructor
            var model = new PrinterViewModel(printerInfo);
            Printers.Insert(pos, model);
        }

        public void Reset()
        {
            // ToList takes a snapshot of the items, because removing from the collection while
            // enumerating it would throw.
            foreach (var item in Printers.Where(p => !(p is AddPrinterItemViewModel)).ToList())
            {
                Printers.Remove(item);
            }
        }

        public void RemovePrinter(string printerName)
        {
            var printer = Printers.OfType<PrinterViewModel>().FirstOrDefault(p => p.Name == printerName);
            if (printer != null)
            {
                Printers.Remove(printer);
            }

            // Selection moves to the placeholder even when no printer matched the name.
            SelectedPrinter = Printers.FirstOrDefault(p => p is AddPrinterItemViewModel);
        }
    }
}
