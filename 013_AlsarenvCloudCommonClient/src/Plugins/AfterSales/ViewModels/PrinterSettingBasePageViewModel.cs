/*
 * Runs a modal printer-setup wizard by swapping the single Content view model between pages: the
 * installed-printers list, a printer configuration page, the add-printer choice, TCP/IP entry, the
 * printer search and the driver configuration page. OnNext and OnPrevious check the type of the
 * current Content to pick the next page, and they set which buttons are visible for it. The add,
 * TCP/IP, search and driver pages are created on first use and kept in fields, so going back to
 * them reuses their state. The configuration page is rebuilt for each selected printer. Derived
 * classes supply search, cancel, retry, test-page and driver-upload behaviour, and must call
 * SearchUninstalledPrintersFinished when a search ends.
 */
using System.Linq;
using System.Net;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public abstract class PrinterSettingBasePageViewModel : ModalPageViewModel
    {
        /// <summary>
        /// Current page, starting as the installed-printers list assigned in the constructor;
        /// changed only through the Content setter.
        /// </summary>
        private ViewModel _content = null;
        protected PrinterConfigurationViewModel PrinterConfigurationViewModel = null;
        protected AddPrinterViewModel AddPrinterViewModel = null;
        protected SearchPrintersViewModel SearchPrintersViewModel = null;
        protected PrinterDriveConfigViewModel PrinterDriveConfigViewModel = null;
        protected PrinterTCPIPViewModel PrinterTcpipViewModel = null;
        /// <summary>
        /// The only child page created up front; it is the wizard's first page and the target of
        /// every return to the start.
        /// </summary>
        protected readonly InstalledPrintersViewModel InstalledPrintersViewModel;
        private string _taskDetailStatus;

        protected abstract void Initialize();

        protected PrinterSettingBasePageViewModel()
        {
            // Start state for the installed-list page: only Next and PrintTestPage stay visible,
            // and Submit is relabelled Save and hidden until a printer's configuration page is
            // shown.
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

        protected abstract void OnRetry(object obj);

        protected abstract void OnPrinterTestPage(object obj);

        protected abstract void OnSearchUninstalledPrinters(object obj);

        protected abstract void OnCanelSearchUninstalledPrinters(object obj);

        protected virtual void OnDelete(object obj)
        {
        }
        /// <summary>
        /// Gate checked by OnNext and OnPrevious; when a derived class returns false, both leave
        /// the page and buttons unchanged.
        /// </summary>
        protected virtual bool CanExecute()
        {
            return true;
        }

        protected string GetPrinterPort()
        {
            // Prefers the TCP/IP page's Port, which mirrors the typed IP address, then the
            // selected search result's IP address, then its name. For example, with no TCP/IP page
            // and a selected printer whose IP address is empty, the result is the printer's name.
            // When Port is empty, SearchPrintersViewModel and its SelectedPrinter must already be
            // set.
            return string.IsNullOrEmpty(PrinterTcpipViewModel?.Port) ? string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.IPAddress) ? SearchPrintersViewModel.SelectedPrinter.Name : SearchPrintersViewModel.SelectedPrinter.IPAddress : PrinterTcpipViewModel.Port;
        }

        public ButtonCommand SearchCommand { get; }
        public ButtonCommand CancelCommand { get; }
        public ButtonCommand PreviousCommand { get; }
        public ButtonCommand RetryCommand { get; }
        public ButtonCommand PrintTestPageCommand { get; }
        public ButtonCommand NextCommand { get; }
        public ButtonCommand DeleteCommand { get; }
        public ButtonCommand CartSystemPrintTestPageCommand { get; }

        public ViewModel Content
        {
            get => _content;
            // Notifies only when a different page is assigned, so re-assigning the current page
            // raises no change.
            protected set { if (_content != value) { _content = value; OnPropertyChanged(() => Content); } }
        }
        public string TaskDetailStatus
        {
            get
            {
                return _taskDetailStatus;
            }
            set
            {
                if (_taskDetailStatus != value)
                {
                    _taskDetailStatus = value; OnPropertyChanged(() => TaskDetailStatus);
                }
            }
        }

        /// <summary>
        /// Set only by derived classes; the base class never reads it.
        /// </summary>
        public bool IsCartPrinter { get; protected set; }

        /// <summary>
        /// Runs before the installed list's selection is read, so anything it changes on
        /// InstalledPrintersViewModel is seen by the checks that follow.
        /// </summary>
        protected virtual void HandleNextForInstalledPrintersPage()
        {
        }

        protected virtual void OnNext(object obj)
        {
            if (!CanExecute())
            {
                return;
            }
            // Every forward move clears the previous status message.
            TaskDetailStatus = string.Empty;
            // From the list, a real printer opens its configuration page with Save and Previous,
            // and the add entry opens the add-printer page. With neither selected, Content stays
            // the list, no later check matches, and nothing changes.
            if (Content is InstalledPrintersViewModel)
            {
                HandleNextForInstalledPrintersPage();
                if (InstalledPrintersViewModel.SelectedPrinter is PrinterViewModel installedPrinter)
                {
                    PrinterConfigurationViewModel = new PrinterConfigurationViewModel(installedPrinter);
                    Content = PrinterConfigurationViewModel;
                    NextCommand.IsVisible = false;
                    SubmitCommand.IsVisible = true;
                    PreviousCommand.IsVisible = true;
                    return;
                }
                else if (InstalledPrintersViewModel.SelectedPrinter is AddPrinterItemViewModel)
                {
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
            // A normal search goes straight to the search page. Otherwise the TCP/IP page is shown
            // with cleared fields. Resetting an existing TCP/IP page before searching makes
            // GetPrinterPort fall back to the selected printer instead of a stale port.
            if (Content is AddPrinterViewModel)
            {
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
                return;
            }
            if (Content is PrinterTCPIPViewModel)
            {
                // When validation fails, the wizard stays on the TCP/IP page and Validate sets the
                // error message.
                if (PrinterTcpipViewModel.Validate())
                {
                    ShowSearchPrinterView();
                }
                return;
            }

            if (Content is SearchPrintersViewModel)
            {
                // The driver page is created and subscribed to UploadPrinterDriveStarted only
                // once. Later visits pass the new selection through Update, so the handler is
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
                NextCommand.IsVisible = false;
            }
        }

        protected abstract void OnUploadPrinterDriveStarted(object sender, PrinterDrive e);

        /// <summary>
        /// Config or add page goes back to the list, with the list Reset and Initialize called
        /// again. TCP/IP or search goes back to the add page. The driver page returns to the search
        /// page, which starts a fresh search.
        /// </summary>
        private void OnPrevious(object obj)
        {
            if (!CanExecute())
            {
                return;
            }
            TaskDetailStatus = string.Empty;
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
                CloseCommand.IsVisible = false;
            }
            else if (Content is PrinterDriveConfigViewModel)
            {
                ShowSearchPrinterView();
            }
        }

        /// <summary>
        /// Executing SearchCommand runs OnSearchUninstalledPrinters right away. Next and Previous
        /// stay hidden until SearchUninstalledPrintersFinished shows them again.
        /// </summary>
        private void ShowSearchPrinterView()
        {
            if (SearchPrintersViewModel is null)
            {
                SearchPrintersViewModel = new SearchPrintersViewModel();
            }
            Content = SearchPrintersViewModel;
            SearchCommand.Execute(null);
            NextCommand.IsVisible = false;
            PreviousCommand.IsVisible = false;
        }

        /// <summary>
        /// With printers found, the status is cleared and Next is offered. With none, the status
        /// becomes "PrintersNotFound" and Close replaces Next. In both cases Search reappears so
        /// the user can run it again, and Cancel is hidden.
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
}
