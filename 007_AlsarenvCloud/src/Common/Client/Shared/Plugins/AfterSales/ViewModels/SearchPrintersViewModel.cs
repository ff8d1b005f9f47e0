/*
 * Holds the state shown while printers are searched for: a bindable list of PrinterViewModel
 * wrappers built from PrinterInfo records, the chosen printer, and a finished flag that drives
 * both the progress style and the Description text. A search is started with Reset, filled through
 * AddPrinters (whole list) or AddPrinter (one at a time), and ended by setting IsFinished to true,
 * which turns IsIndeterminate off and swaps the Description.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SearchPrintersViewModel : ViewModel
    {
        private readonly IPlatformManager _platformManager;
        private bool _isFinished;
        private PrinterViewModel _selectedPrinter;
        private bool _isIndeterminate;

        public ObservableCollection<PrinterViewModel> Printers { get; }

        /// <summary>
        /// Changing the flag keeps IsIndeterminate as its inverse and picks the matching
        /// Description. Setting the same value again does nothing, so Description is not
        /// re-applied.
        /// </summary>
        public bool IsFinished
        {
            get => _isFinished; 
            set
            {
                if (_isFinished != value)
                {
                    _isFinished = value;
                    IsIndeterminate = !_isFinished;
                    if (IsFinished)
                    {
                        Description = "SearchingAvailablePrintersFinished";
                    }
                    else
                    {
                        Description = "SearchingAvailablePrinters";
                    }
                    OnPropertyChanged(() => IsFinished);
                }
            }
        }

        public PrinterViewModel SelectedPrinter
        {
            get => _selectedPrinter; 
            set
            {
                if (_selectedPrinter != value)
                {
                    _selectedPrinter = value;
                    OnPropertyChanged(() => SelectedPrinter);
                }
            }
        }

        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            private set
            {
                if (_isIndeterminate != value)
                {
                    _isIndeterminate = value;
                    OnPropertyChanged(() => IsIndeterminate);
                }
            }
        }

        /// <summary>
        /// Starts in the searching state: IsIndeterminate is true and IsFinished is false, which
        /// matches the Description the IsFinished setter chooses for false.
        /// </summary>
        public SearchPrintersViewModel()
        {
            _isIndeterminate = true;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Printers = new ObservableCollection<PrinterViewModel>();
            Description = "SearchingAvailablePrinters";
        }

        /// <summary>
        /// If IsFinished is already false, its setter returns early, so only the list is cleared.
        /// </summary>
        public void Reset()
        {
            Printers.Clear();
            IsFinished = false;
        }

        /// <summary>
        /// Replaces the whole list and selects its first entry. An empty input leaves Printers
        /// empty and SelectedPrinter null.
        /// </summary>
        public void AddPrinters(List<PrinterInfo> printers)
        {
            Printers.Clear();
            foreach (var printer in printers)
            {
                var printerViewModel = new PrinterViewModel(printer);
                Printers.Add(printerViewModel);
            }

            SelectedPrinter = Printers.FirstOrDefault();
        }

        public void AddPrinter(PrinterInfo printer)
        {
            var printerViewModel = new PrinterViewModel(printer);
            Printers.Add(printerViewModel);
            // Each added printer moves the selection back to the first entry, so a choice made on
            // a later entry is replaced.
            SelectedPrinter = Printers.FirstOrDefault();
        }
    }
}
