/*
 * Attaches a driver to one printer. The user either picks a local zip, which is extracted, checked
 * for printer-class drivers that match the printer's manufacturer and uploaded with progress, or
 * picks a driver from the cloud on another page. Both paths end by setting PushStart and raising
 * UploadPrinterDriveStarted with the resulting PrinterDrive. UploadingStart, ErrorMsg, Percent and
 * the visibility of the Cancel and Retry commands show the state of an upload, and a shared
 * CancellationTokenSource links the Cancel command to the background work. Update resets the
 * progress state when the printer changes.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class PrinterDriveConfigViewModel : ViewModel
    {
        private readonly IDriveHelper _driveHelper;
        /// <summary>
        /// Extraction folder under the account folder; each upload attempt deletes it and extracts
        /// into it again.
        /// </summary>
        private readonly string _driveTempPath;
        private readonly IPrinterDriveManager _printerDriveManager;
        private PrinterViewModel _printerViewModel;
        private bool _pushStart;
        private double _percent;
        /// <summary>
        /// Created anew inside each upload task; OnCancel and the upload catch block read the
        /// current instance.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource;
        private Task _task;
        private string _errorMsg;
        /// <summary>
        /// The last zip path passed in, kept so Retry can repeat the same upload.
        /// </summary>
        private string _filePath;
        private bool _uploadingStart;
        private string _pushState;

        /// <summary>
        /// On the local-zip path this is raised from inside the background task, not from the
        /// caller's context.
        /// </summary>
        public event EventHandler<PrinterDrive> UploadPrinterDriveStarted;

        public ButtonCommand ChooseCloudDriveCommand { get; }

        public string PrinterName => _printerViewModel.Name;

        public bool PushStart
        {
            get => _pushStart;
            private set
            {
                if (_pushStart != value)
                {
                    _pushStart = value;

                    OnPropertyChanged(() => PushStart);
                }
            }
        }

        public double Percent
        {
            get => _percent;
            set
            {
                if (!_percent.Equals(value))
                {
                    _percent = value;
                    OnPropertyChanged(() => Percent);
                }
            }
        }

        public string ErrorMsg
        {
            get => _errorMsg;
            set
            {
                if (_errorMsg != value)
                {
                    _errorMsg = value;
                    OnPropertyChanged(() => ErrorMsg);
                }
            }
        }

        public bool UploadingStart
        {
            get => _uploadingStart;
            set
            {
                if (_uploadingStart != value)
                {
                    _uploadingStart = value;
                    OnPropertyChanged(() => UploadingStart);
                }
            }
        }

        public ButtonCommand CancelPrinterDriveUploadingCommand { get; }
        public ButtonCommand RetryUploadCommand { get; }

        public string PushState
        {
            get => _pushState;
            set
            {
                if (_pushState != value)
                {
                    _pushState = value;
                    OnPropertyChanged(() => PushState);
                }
            }
        }

        public PrinterDriveConfigViewModel(PrinterViewModel printerViewModel)
        {
            // A null printer returns here, before any manager, command or temp path is assigned.
            if (printerViewModel == null)
            {
                return;
            }

            Update(printerViewModel);

            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _driveHelper = platformManager.DeviceManager?.DriveHelper;
            _printerDriveManager = AppManager.Instance.GetManager<IPrinterDriveManager>();

            ChooseCloudDriveCommand = new ButtonCommand(OnChooseCloudDriver, "ChooseCloudDrive");

            // Cancel and Retry stay hidden until an upload begins; the upload path and
            // UpdateAfterUploadFailed switch them.
            CancelPrinterDriveUploadingCommand = new ButtonCommand(OnCancel, "Cancel")
            {
                IsVisible = false
            };
            RetryUploadCommand = new ButtonCommand(OnRetry, "Retry")
            {
                IsVisible = false
            };

            _driveTempPath = System.IO.Path.Combine(platformManager.AccountIdFolder, "DriveTemp");
        }

        /// <summary>
        /// Resets PushStart, Percent and PushState for the given printer; UploadingStart, ErrorMsg
        /// and command visibility are left as they are.
        /// </summary>
        public void Update(PrinterViewModel printerViewModel)
        {
            PushStart = false;
            Percent = 0;
            PushState = "PushDrive";
            _printerViewModel = printerViewModel;

            Description = TranslateHelper.Translate("Printer") + " " + printerViewModel.Name;
        }

        public async void PushLocalPrinterDriveAsync(string path)
        {
            try
            {
                // Each attempt, including a retry, clears the error, hides Retry and shows Cancel
                // before any work starts.
                PushStart = false;
                UploadingStart = true;
                _filePath = path;
                ErrorMsg = string.Empty;
                RetryUploadCommand.IsVisible = false;
                CancelPrinterDriveUploadingCommand.IsVisible = true;

                // Runs on the thread pool through Task.Start. Each check failure reports a message
                // and returns, so the task completes normally, and only exceptions reach the catch
                // below.
                _task = new Task(() =>
                 {
                     _cancelTokenSource = new CancellationTokenSource();
                     // ZipFile.ExtractToDirectory throws if a file it writes already exists, so
                     // any earlier extraction is removed recursively first.
                     if (System.IO.Directory.Exists(_driveTempPath))
                     {
                         System.IO.Directory.Delete(_driveTempPath, true);
                     }

                     System.IO.Compression.ZipFile.ExtractToDirectory(path, _driveTempPath);

                     var list = _driveHelper.GetDriverInfos(_driveTempPath);
                     if (_cancelTokenSource.IsCancellationRequested)
                     {
                         UpdateAfterUploadFailed("UploadCancelled");
                         return;
                     }

                     // Class is compared after lower-casing both sides, so "PRINTER" or "printer"
                     // matches; entries with no Class are dropped.
                     var printerDrivers = list.Where(d => !string.IsNullOrEmpty(d.Class)
                                 && d.Class.ToLower() == "Printer".ToLower());
                     if (!printerDrivers.Any())
                     {
                         UpdateAfterUploadFailed("NotPrinterDrive");
                         return;
                     }

                     // The manufacturer filter applies only when the printer has one; for a
                     // printer manufacturer "ABC", a driver whose Manufacturer is "abc" is kept.
                     if (!string.IsNullOrEmpty(_printerViewModel.Manufacturer))
                     {
                         printerDrivers = printerDrivers.Where(d => d.Manufacturer.ToLower() == _printerViewModel.Manufacturer.ToLower());
                     }

                     if (!printerDrivers.Any())
                     {
                         UpdateAfterUploadFailed("PrinterDirveNotMatchPrinter");
                         return;
                     }

                     // Manufacturer and version come from the first match, while the supported
                     // models are the names of all matches.
                     var firstDriverInfo = printerDrivers.First();
                     var manufacturer = firstDriverInfo.Manufacturer;
                     var version = firstDriverInfo.Version;
                     var supportedModels = printerDrivers.Select(i => i.Name);

                     if (_cancelTokenSource.IsCancellationRequested)
                     {
                         UpdateAfterUploadFailed("UploadCancelled");
                         return;
                     }

                     // Size is the zip's length in bytes cast to int.
                     var printerDrive = new PrinterDrive
                     {
                         Name = _printerViewModel.Name,
                         FilePath = path,
                         Size = (int)new System.IO.FileInfo(path).Length,
                         Manufacturer = manufacturer,
                         SupportedPrinterModels = supportedModels,
                         Version = version
                     };

                     //Start uploading.
                     var result = _printerDriveManager.UploadPrinterDrive(printerDrive, OnProgress, _cancelTokenSource);

                     // The upload call runs synchronously on this thread with OnProgress as its
                     // progress callback and the same token Cancel signals.
                     var uploadResult = result.Result;
                     if (uploadResult == UploadPrinterDriveResult.Successful)
                     {
                         UploadingStart = false;
                         PushStart = true;
                         UploadPrinterDriveStarted(this, result.PrinterDrive);
                     }
                     else
                     {
                         // On any result other than Successful, the enum member's name becomes
                         // ErrorMsg.
                         UpdateAfterUploadFailed(uploadResult.ToString());
                     }
                 });
                _task.Start();

                // Awaiting the task brings an exception thrown inside it into the catch block
                // below.
                await _task;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Upload printer drive error: {ex}");
                string errorMsg = "UploadFailed";
                // A failure that happens while cancellation is requested is reported as
                // "UploadCancelled" instead of "UploadFailed".
                if (_cancelTokenSource.IsCancellationRequested)
                {
                    errorMsg = "UploadCancelled";
                }
                UpdateAfterUploadFailed(errorMsg);
            }
            finally
            {
                // Progress returns to 0 after every attempt, whether it succeeded, failed or was
                // cancelled.
                Percent = 0;
            }
        }

        public void OnProgress(double s)
        {
            // Called by the drive manager during the upload, and may come from the background
            // task's thread.
            Percent = s;
        }

        private void OnRetry(object obj)
        {
            // Retry does nothing until at least one local upload has been started.
            if (string.IsNullOrEmpty(_filePath))
            {
                return;
            }

            PushLocalPrinterDriveAsync(_filePath);
        }

        private void OnCancel(object obj)
        {
            // This only sets the flag. The background task checks it at two points and also passes
            // it to the upload call, so cancellation takes effect at the next of those points.
            if (_cancelTokenSource != null)
            {
                if (!_cancelTokenSource.IsCancellationRequested)
                {
                    _cancelTokenSource.Cancel();
                }
            }
        }

        private void UpdateAfterUploadFailed(string errorMsg)
        {
            ErrorMsg = errorMsg;

            // The Retry and Cancel commands swap only while an upload is in progress;
            // UploadingStart stays true after a failure, so Retry remains available.
            if (UploadingStart)
            {
                RetryUploadCommand.IsVisible = true;
                CancelPrinterDriveUploadingCommand.IsVisible = false;
            }
        }

        /// <summary>
        /// The selection handler is attached only for as long as the chooser page's await is
        /// pending and is removed in finally, even after an error.
        /// </summary>
        private async void OnChooseCloudDriver(object obj)
        {
            var pageViewModel = new ChoosePrinterDrivePageViewModel(_printerViewModel.Manufacturer);

            try
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                pageViewModel.PrinterDriveSelected += OnPrinterDriveSelected;
                await uiManager.ShowPageAsync<Interfaces.IChoosePrinterDrivePageViewModel>(pageViewModel, false);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Open ChoosePrinterDrivePageViewModel error:{ex}");
            }
            finally
            {
                pageViewModel.PrinterDriveSelected -= OnPrinterDriveSelected;
            }
        }

        /// <summary>
        /// A cloud selection completes the same way as a successful local upload.
        /// </summary>
        private void OnPrinterDriveSelected(object sender, PrinterDrive e)
        {
            UploadingStart = false;
            PushStart = true;
            UploadPrinterDriveStarted(this, e);
        }
    }
}
