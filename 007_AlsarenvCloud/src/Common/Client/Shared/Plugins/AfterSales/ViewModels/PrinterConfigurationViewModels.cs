/*
 * View models for a modal printer setup wizard. Entries derived from PrinterItemViewModel are
 * either an existing printer or an "add printer" placeholder. PrinterSettingBasePageViewModel
 * moves between pages by swapping its Content and showing or hiding its buttons on Next and
 * Previous. The flow runs from the installed-printer page either to configuring the selected
 * printer, or to adding one: a search-type choice, an optional TCP/IP entry, a printer search,
 * then driver configuration. Subclasses supply the search, retry, test-page and driver-upload
 * actions. The page models are held in shared fields, so state carries between steps.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    using System.Linq;

    using Alsaren.IUS.Common.Client.ViewModels;
    using Alsaren.vCloud.Common.Client.Shared.Common.Enums.AfterSales;
    using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Device;

    /// <summary>
    /// Common base so one selection can hold either kind of entry; OnNext chooses the next page by
    /// testing the runtime type of InstalledPrintersViewModel.SelectedPrinter.
    /// </summary>
    public abstract class PrinterItemViewModel : ViewModel
    {
        protected PrinterItemViewModel()
        {
        }
    }

    /// <summary>
    /// Placeholder entry with no data. Selecting it and pressing Next opens the add-printer page
    /// instead of the configuration page.
    /// </summary>
    public class AddPrinterItemViewModel : PrinterItemViewModel
    {
        public AddPrinterItemViewModel()
        {
        }
    }

    public class PrinterViewModel : PrinterItemViewModel
    {
        /// <summary>
        /// IPAddress is filled only for NetworkPrinterInfo and stays null otherwise. The selections
        /// are written to their backing fields, so no PropertyChanged is raised while the object is
        /// built.
        /// </summary>
        public PrinterViewModel(PrinterInfo printerInfo)
        {
            if (printerInfo is NetworkPrinterInfo)
            {
                IPAddress = ((NetworkPrinterInfo)printerInfo).IPAddress;
            }

            Manufacturer = printerInfo.Manufacturer;
            Name = printerInfo.Name;
            PageOrientations = printerInfo.PageOrientationList;
            PageSizes = printerInfo.PageSizeList;
            _selectedOrientation = printerInfo.PageOrientation;
            _selectedPageSize = printerInfo.PageSize;
        }

        public string Name { get; }

        public List<string> PageOrientations { get; }

        public List<string> PageSizes { get; }

        private string _selectedOrientation;
        public string SelectedOrientation
        {
            get => _selectedOrientation;
            set
            {
                // Ordinal string comparison, so assigning the current value raises no
                // notification.
                if (_selectedOrientation != value)
                {
                    _selectedOrientation = value;
                    OnPropertyChanged(() => SelectedOrientation);
                }
            }
        }

        private string _selectedPageSize;
        public string SelectedPageSize
        {
            get => _selectedPageSize;
            set
            {
                if (_selectedPageSize != value)
                {
                    _selectedPageSize = value;
                    OnPropertyChanged(() => SelectedPageSize);
                }
            }
        }

        public string Manufacturer { get; }

        public string IPAddress { get; }
    }

    /// <summary>
    /// Page models other than the installed list are created on first use and kept in these fields.
    /// Returning to a page therefore shows its earlier state unless it is reset. The installed list
    /// is readonly, created in the constructor, and is always the first page.
    /// </summary>
    internal abstract class PrinterSettingBasePageViewModel : ModalPageViewModel
    {
        protected PrinterConfigurationViewModel PrinterConfigurationViewModel;
        protected AddPrinterViewModel AddPrinterViewModel;
        protected SearchPrintersViewModel SearchPrintersViewModel;
        protected PrinterDriveConfigViewModel PrinterDriveConfigViewModel;
        protected PrinterTCPIPViewModel PrinterTcpipViewModel;
        protected readonly InstalledPrintersViewModel InstalledPrintersViewModel;

        /// <summary>
        /// Starting state shows only Next and PrintTestPage. Submit is relabelled Save and hidden
        /// until a printer is being configured. Both test-page commands share OnPrinterTestPage.
        /// _content is set directly, so no change notification fires before a view binds.
        /// </summary>
        protected PrinterSettingBasePageViewModel()
        {
            PrintTestPageCommand = new ButtonCommand(OnPrinterTestPage, "PrintTestPage");
            SearchCommand = new ButtonCommand(OnSearchUninstalledPrinters, "Search") { IsVisible = false };
            CancelCommand = new ButtonCommand(OnCanelSearchUninstalledPrinters, "Cancel") { IsVisible = false };
            NextCommand = new ButtonCommand(OnNext, "Next");
            PreviousCommand = new ButtonCommand(OnPrevious, "Previous") { IsVisible = false };
            RetryCommand = new ButtonCommand(OnRetry, "Retry") { IsVisible = false };
            DeleteCommand = new ButtonCommand(OnDelete, "Delete") { IsVisible = false };
            CartSystemPrintTestPageCommand = new ButtonCommand(OnPrinterTestPage, "PrintTestPage") { IsVisible = false };
            SubmitCommand.Description = "Save";
            SubmitCommand.IsVisible = false;
            CloseCommand.IsVisible = false;
            InstalledPrintersViewModel = new InstalledPrintersViewModel();
            _content = InstalledPrintersViewModel;
        }

        protected abstract void Initialize();

        protected abstract void OnRetry(object obj);

        /// <summary>
        /// Default is a no-op; DeleteCommand starts hidden and does nothing unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual void OnDelete(object obj)
        {
            return;
        }

        protected abstract void OnPrinterTestPage(object obj);

        protected abstract void OnSearchUninstalledPrinters(object obj);

        protected abstract void OnCanelSearchUninstalledPrinters(object obj);

        protected abstract void OnUploadPrinterDriveStarted(
            object sender,
            Managers.Interfaces.Data.AfterSales.PrinterDrive e);

        public ButtonCommand SearchCommand { get; }

        public ButtonCommand CancelCommand { get; }

        public ButtonCommand PreviousCommand { get; }

        public ButtonCommand RetryCommand { get; }

        public ButtonCommand PrintTestPageCommand { get; }

        public ButtonCommand NextCommand { get; }

        public ButtonCommand DeleteCommand { get; }

        public ButtonCommand CartSystemPrintTestPageCommand { get; }

        /// <summary>
        /// Gate checked first by both OnNext and OnPrevious; returning false makes those buttons do
        /// nothing.
        /// </summary>
        protected virtual bool CanExecute()
        {
            return true;
        }

        private ViewModel _content;

        public ViewModel Content
        {
            get => _content;
            protected set
            {
                if (_content != value)
                {
                    _content = value;
                    OnPropertyChanged(() => Content);
                }
            }
        }

        private string _taskDetailStatus;

        public string TaskDetailStatus
        {
            get => _taskDetailStatus;
            set
            {
                if (_taskDetailStatus != value)
                {
                    _taskDetailStatus = value;
                    OnPropertyChanged(() => TaskDetailStatus);
                }
            }
        }


        public bool IsCartPrinter { get; protected set; }
        protected string GetPrinterPort()
        {
            if (!string.IsNullOrEmpty(PrinterTcpipViewModel?.Port))
            {
                return PrinterTcpipViewModel.Port;
            }

            if (!string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.IPAddress))
            {
                return SearchPrintersViewModel.SelectedPrinter.IPAddress;
            }

            return SearchPrintersViewModel.SelectedPrinter.Name;
        }

        /// <summary>
        /// Hook run before leaving the installed-printer page, before the selection is inspected;
        /// the default does nothing.
        /// </summary>
        protected virtual void HandleNextForInstalledPrintersPage()
        {
            return;
        }

        protected virtual void OnNext(object obj)
        {
            if (!CanExecute())
            {
                return;
            }
            TaskDetailStatus = string.Empty;

            // If the selection is neither kind of entry, nothing below matches and the page stays
            // put.
            if (Content is InstalledPrintersViewModel)
            {
                HandleNextForInstalledPrintersPage();
                if (InstalledPrintersViewModel.SelectedPrinter is PrinterViewModel printer)
                {
                    // Built fresh on each visit, so the configuration always reflects the printer
                    // selected now.
                    PrinterConfigurationViewModel = new PrinterConfigurationViewModel(printer);
                    Content = PrinterConfigurationViewModel;
                    NextCommand.IsVisible = false;
                    SubmitCommand.IsVisible = true;
                    PreviousCommand.IsVisible = true;
                    return;
                }

                if (InstalledPrintersViewModel.SelectedPrinter is AddPrinterItemViewModel)
                {
                    // Reused across visits, so the user's earlier search-type choice is kept.
                    if (AddPrinterViewModel == null)
                    {
                        AddPrinterViewModel = new AddPrinterViewModel();
                    }

                    Content = AddPrinterViewModel;
                    NextCommand.IsVisible = true;
                    SubmitCommand.IsVisible = false;
                    PreviousCommand.IsVisible = true;
                    return;
                }
            }

            if (Content is AddPrinterViewModel)
            {
                // On the normal path, the reused TCP/IP model is cleared. This stops a stale
                // manual port from winning in GetPrinterPort over the printer picked in the
                // search.
                if (AddPrinterViewModel.IsNormalSearchType)
                {
                    PrinterTcpipViewModel?.Reset();
                    ShowSearchPrinterView();
                }
                else
                {
                    if (PrinterTcpipViewModel == null)
                    {
                        PrinterTcpipViewModel = new PrinterTCPIPViewModel();
                    }

                    PrinterTcpipViewModel.Reset();
                    Content = PrinterTcpipViewModel;
                    PreviousCommand.IsVisible = true;
                }
            }
            else if (Content is PrinterTCPIPViewModel)
            {
                // On failure the page stays and Validate has already set ErrorMsg for display.
                if (PrinterTcpipViewModel.Validate())
                {
                    ShowSearchPrinterView();
                }
            }
            else if (Content is SearchPrintersViewModel)
            {
                // The UploadPrinterDriveStarted handler is attached only when the model is
                // created. Later visits call Update with the new selection, so the handler is
                // never attached twice.
                if (PrinterDriveConfigViewModel == null)
                {
                    PrinterDriveConfigViewModel = new PrinterDriveConfigViewModel(SearchPrintersViewModel.SelectedPrinter);
                    PrinterDriveConfigViewModel.UploadPrinterDriveStarted += OnUploadPrinterDriveStarted;
                }
                else
                {
                    PrinterDriveConfigViewModel.Update(SearchPrintersViewModel.SelectedPrinter);
                }

                Content = PrinterDriveConfigViewModel;
                // Driver configuration is the last step, so Next is hidden there.
                NextCommand.IsVisible = false;
            }
        }

        private void OnPrevious(object obj)
        {
            if (!CanExecute())
            {
                return;
            }
            TaskDetailStatus = string.Empty;

            // Going back to the installed list resets it and calls Initialize again, so subclasses
            // can reload the printers. It also hides the buttons that belong only to later pages.
            if (Content is PrinterConfigurationViewModel || Content is AddPrinterViewModel)
            {
                InstalledPrintersViewModel.Reset();
                Content = InstalledPrintersViewModel;
                Initialize();
                PreviousCommand.IsVisible = false;
                SubmitCommand.IsVisible = false;
                NextCommand.IsVisible = true;
                CartSystemPrintTestPageCommand.IsVisible = false;
            }
            else if (Content is PrinterTCPIPViewModel || Content is SearchPrintersViewModel)
            {
                Content = AddPrinterViewModel;
                NextCommand.IsVisible = true;
                // Close may have been shown by SearchUninstalledPrintersFinished when no printer
                // was found; it is hidden again on the add page.
                CloseCommand.IsVisible = false;
            }
            else if (Content is PrinterDriveConfigViewModel)
            {
                // Returning from driver configuration starts a new search rather than showing old
                // results.
                ShowSearchPrinterView();
            }
        }

        /// <summary>
        /// Creates the search page once but runs SearchCommand, bound to
        /// OnSearchUninstalledPrinters, every time the page is shown. Next and Previous stay hidden
        /// until SearchUninstalledPrintersFinished brings them back.
        /// </summary>
        private void ShowSearchPrinterView()
        {
            if (SearchPrintersViewModel == null)
            {
                SearchPrintersViewModel = new SearchPrintersViewModel();
            }
            Content = SearchPrintersViewModel;
            SearchCommand.Execute(null);
            NextCommand.IsVisible = false;
            PreviousCommand.IsVisible = false;
        }

        /// <summary>
        /// Subclasses call this when a search ends. It swaps Cancel for Search and allows going
        /// back. With no printers, status ends as "PrintersNotFound" and Close replaces Next. With
        /// any printer, the status is cleared and Next is shown.
        /// </summary>
        protected void SearchUninstalledPrintersFinished()
        {
            SearchPrintersViewModel.IsFinished = true;
            SearchPrintersViewModel.Description = "SearchingAvailablePrintersFinished";
            if (!SearchPrintersViewModel.Printers.Any())
            {
                TaskDetailStatus = "PrintersNotFound";
            }

            CancelCommand.IsVisible = false;
            SearchCommand.IsVisible = true;
            PreviousCommand.IsVisible = true;
            if (SearchPrintersViewModel.Printers.Any())
            {
                TaskDetailStatus = string.Empty;
                NextCommand.IsVisible = true;
                CloseCommand.IsVisible = false;
            }
            else
            {
                NextCommand.IsVisible = false;
                CloseCommand.IsVisible = true;
            }
        }
    }

    /// <summary>
    /// Page model for entering a printer's network address by hand; its Port is what GetPrinterPort
    /// prefers.
    /// </summary>
    public class PrinterTCPIPViewModel : ViewModel
    {
        public PrinterTCPIPViewModel()
        {
            Description = "EnterTCPIPKey";
        }

        private string _ipAddress;

        public string IPAddress
        {
            get => _ipAddress;
            set
            {
                if (_ipAddress != value)
                {
                    _ipAddress = value;
                    // Each address change copies the address into Port. A Port set afterwards
                    // keeps its own value only until the next address change.
                    Port = _ipAddress;
                    OnPropertyChanged(() => IPAddress);
                }
            }
        }

        private string _port;

        public string Port
        {
            get => _port;
            set
            {
                if (_port != value)
                {
                    _port = value;
                    OnPropertyChanged(() => Port);
                }
            }
        }

        private string _errMsg;

        public string ErrorMsg
        {
            get => _errMsg;
            set
            {
                if (_errMsg != value)
                {
                    _errMsg = value;
                    OnPropertyChanged(() => ErrorMsg);
                }
            }
        }

        /// <summary>
        /// Clearing IPAddress also clears Port, but only when the address actually changes. Port is
        /// therefore cleared again for the case where the address was already empty.
        /// </summary>
        public void Reset()
        {
            ErrorMsg = string.Empty;
            IPAddress = string.Empty;
            Port = string.Empty;
        }

        /// <summary>
        /// Only IPAddress is checked; Port is not looked at here.
        /// </summary>
        public bool Validate()
        {
            if (string.IsNullOrEmpty(IPAddress) || !Validator.IsIPAddress(IPAddress))
            {
                ErrorMsg = "InvalidIPAddress";
                return false;
            }

            return true;
        }
    }
}
