/*
 * Keeps the list of installed printers with an "add printer" entry that stays last. AddPrinter
 * inserts before that entry, Reset removes everything except it, and RemovePrinter removes a
 * printer by name and then selects it. A selection change raises SelectedPrinterChanged first and
 * then the property notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Properties;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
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
                    // Passes the new selection, which may be null, to listeners before bindings
                    // are notified.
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
            // Count - 1 is the index of the add entry, so inserting there keeps it last; for
            // example, [P1, Add] gives index 1 and becomes [P1, P2, Add].
            int index = Printers.Count - 1;
            PrinterViewModel item = new PrinterViewModel(printerInfo);
            Printers.Insert(index, item);
        }

        public void Reset()
        {
            // Takes a ToList snapshot first, because removing items while enumerating the live
            // collection would throw.
            var removeItems = Printers.Where(p => !(p is AddPrinterItemViewModel)).ToList();
            foreach (var item in removeItems)
            {
                Printers.Remove(item);
            }
        }

        public void RemovePrinter(string printerName)
        {
            var item = Printers.OfType<PrinterViewModel>().FirstOrDefault(p => p.Name == printerName);
            if (item != null)
            {
                Printers.Remove(item);
            }

            // Selection moves to the add entry even when no printer matched the name.
            SelectedPrinter = Printers.FirstOrDefault(p => p is AddPrinterItemViewModel);
        }
    }
}
