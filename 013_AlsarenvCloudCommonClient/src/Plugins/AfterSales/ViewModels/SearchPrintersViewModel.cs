/*
 * Holds the state of a printer search for a view: a list of printer view models, the selected
 * printer, and a finished flag that drives the progress indicator and the description key. A
 * caller calls Reset before a search, which clears the list and sets IsFinished back to false. It
 * then feeds results through AddPrinters, which replaces the list, or AddPrinter, which appends
 * one entry, and finally sets IsFinished to true. Each add selects the first printer in the list,
 * so the selection returns to the first entry after every addition.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SearchPrintersViewModel : ViewModel
    {
        #region private fileds
        private readonly IPlatformManager _platformManager;
        private bool _isFinished;
        private PrinterViewModel _selectedPrinter;
        private bool _isIndeterminate;
        #endregion

        #region ctor
        public SearchPrintersViewModel()
        {
            // Starts indeterminate to match IsFinished being false; the field is set directly, so
            // no change notice fires during construction.
            _isIndeterminate = true;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Printers = new ObservableCollection<PrinterViewModel>();
            Description = "SearchingAvailablePrinters";
        }
        #endregion

        #region public properties
        public ObservableCollection<PrinterViewModel> Printers { get; }

        public bool IsFinished
        {
            get => _isFinished;
            set
            {
                if (_isFinished != value)
                {
                    _isFinished = value;
                    // IsIndeterminate always ends up as the inverse of IsFinished, and since its
                    // setter is private, this setter is what moves it. Description switches
                    // between two resource keys.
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
        #endregion

        #region public methods
        public void Reset()
        {
            Printers.Clear();
            IsFinished = false;
        }

        public void AddPrinters(List<PrinterInfo> printers)
        {
            Printers.Clear();
            foreach (var item in printers)
            {
                var viewModel = new PrinterViewModel(item);
                Printers.Add(viewModel);
            }
            // Selects the first printer after the list is replaced, or null when the input list is
            // empty.
            SelectedPrinter = Printers.FirstOrDefault();
        }

        public void AddPrinter(PrinterInfo printer)
        {
            var viewModel = new PrinterViewModel(printer);
            Printers.Add(viewModel);
            // Re-selects the first item after each append, so if the user picked a later printer,
            // that choice is overwritten whenever another printer arrives.
            SelectedPrinter = Printers.FirstOrDefault();
        }
        #endregion
    }
}
