/*
 * Lets the user supply a driver for one printer, either by uploading a local zip archive or by
 * picking a driver that is already in the cloud. For a local file, PushLocalPrinterDriveAsync
 * unpacks the archive into a per-account temp folder and asks the drive helper for driver entries.
 * It keeps the printer-class entries that match the printer's manufacturer, builds a PrinterDrive
 * from them and passes it to the printer drive manager with a progress callback and a cancellation
 * source. Both routes end by setting PushStart and raising UploadPrinterDriveStarted. A failure
 * stores a message key in ErrorMsg and swaps the Cancel button for Retry, which reruns the upload
 * with the stored path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class PrinterDriveConfigViewModel : ViewModel
    {
        private readonly IDriveHelper _driveHelper;
        /// <summary>
        /// Folder under the account folder that is wiped and refilled with the extracted archive on
        /// each local upload.
        /// </summary>
        private readonly string _driveTempPath;
        private readonly IPrinterDriveManager _printerDriveManager;
        /// <summary>
        /// Replaced by Update; supplies the printer name and the manufacturer used to filter driver
        /// entries.
        /// </summary>
        private PrinterViewModel _printerViewModel;
        private bool _pushStart;
        private double _percent;
        public event EventHandler<PrinterDrive> UploadPrinterDriveStarted;
        /// <summary>
        /// Created anew inside each upload task, so OnCancel only reaches the upload that is
        /// currently running.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource;
        private Task _task;
        private string _errorMsg;
        private string _filePath;
        private bool _uploadingStart;
        private string _pushState;
        public ButtonCommand ChooseCloudDriveCommand { get; }
        public string PrinterName => _printerViewModel.Name;
        /// <summary>
        /// Becomes true once a driver has been handed off, either by upload or by cloud selection;
        /// only this class sets it.
        /// </summary>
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
        /// <summary>
        /// Stays true after a failure, because UpdateAfterUploadFailed only checks it and never
        /// clears it; that keeps Retry reachable.
        /// </summary>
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

        /// <summary>
        /// If printerViewModel is null, the constructor returns before the managers, commands and
        /// temp path are set.
        /// </summary>
        public PrinterDriveConfigViewModel(PrinterViewModel printerViewModel)
        {
            if (printerViewModel == null)
            {
                return;
            }
            Update(printerViewModel);
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _driveHelper = platformManager.DeviceManager?.DriveHelper;
            _printerDriveManager = AppManager.Instance.GetManager<IPrinterDriveManager>();
            ChooseCloudDriveCommand = new ButtonCommand(OnChooseCloudDriver, "ChooseCloudDrive");
            // Cancel is shown only while an upload runs, and Retry only after one fails;
            // PushLocalPrinterDriveAsync and UpdateAfterUploadFailed toggle them.
            CancelPrinterDriveUploadingCommand = new ButtonCommand(OnCancel, "Cancel") { IsVisible = false };
            RetryUploadCommand = new ButtonCommand(OnRetry, "Retry") { IsVisible = false };
            _driveTempPath = Path.Combine(platformManager.AccountIdFolder, "DriveTemp");
        }

        /// <summary>
        /// Resets the push state to its starting values so the same instance can be pointed at
        /// another printer.
        /// </summary>
        public void Update(PrinterViewModel printerViewModel)
        {
            PushStart = false;
            Percent = 0;
            PushState = "PushDrive";
            _printerViewModel = printerViewModel;
            Description = $"{TranslateHelper.Translate("Printer")} {printerViewModel.Name}";
        }

        /// <summary>
        /// Errors thrown inside the task surface at the await and are handled by the catch below.
        /// </summary>
        public async void PushLocalPrinterDriveAsync(string path)
        {
            try
            {
                PushStart = false;
                UploadingStart = true;
                _filePath = path;
                ErrorMsg = string.Empty;
                RetryUploadCommand.IsVisible = false;
                CancelPrinterDriveUploadingCommand.IsVisible = true;
                // Extraction, driver parsing and upload run on a thread-pool task, so the property
                // change notifications inside it are raised from that thread.
                _task = new Task(() =>
                {
                    _cancelTokenSource = new CancellationTokenSource();
                    // The folder is cleared first because ExtractToDirectory throws when a file it
                    // would write already exists.
                    if (Directory.Exists(_driveTempPath))
                    {
                        Directory.Delete(_driveTempPath, true);
                    }

                    ZipFile.ExtractToDirectory(path, _driveTempPath);
                    IEnumerable<DriverInfo> driverInfos = _driveHelper.GetDriverInfos(_driveTempPath);
                    // Cancellation is checked only at this point and again before the upload,
                    // apart from whatever the manager does with the token.
                    if (_cancelTokenSource.IsCancellationRequested)
                    {
                        UpdateAfterUploadFailed("UploadCancelled");
                        return;
                    }
                    // Keeps entries whose Class equals "printer" without regard to case; entries
                    // with a null or empty Class are dropped.
                    driverInfos = driverInfos.Where(d => !string.IsNullOrEmpty(d.Class) && d.Class.ToLower() == "Printer".ToLower());
                    if (!driverInfos.Any())
                    {
                        UpdateAfterUploadFailed("NotPrinterDrive");
                        return;
                    }
                    // When the printer has no manufacturer, every printer-class entry stays in the
                    // list.
                    if (!string.IsNullOrEmpty(_printerViewModel.Manufacturer))
                    {
                        driverInfos = driverInfos.Where(d => d.Manufacturer.ToLower() == _printerViewModel.Manufacturer.ToLower());
                    }
                    if (!driverInfos.Any())
                    {
                        UpdateAfterUploadFailed("PrinterDirveNotMatchPrinter");
                        return;
                    }
                    // Manufacturer and version come from the first match, while the supported
                    // models are the names of all matches. For example, entries "A" and "B" give
                    // models A and B with the version of A.
                    var selectedDriverInfo = driverInfos.First();
                    string manufacturer = selectedDriverInfo.Manufacturer;
                    string version = selectedDriverInfo.Version;
                    IEnumerable<string> supportedPrinters = driverInfos.Select(i => i.Name);
                    if (_cancelTokenSource.IsCancellationRequested)
                    {
                        UpdateAfterUploadFailed("UploadCancelled");
                        return;
                    }
                    // Size is the byte length of the zip archive itself, not of the extracted
                    // files.
                    var printerDrive = new PrinterDrive
                    {
                        Name = _printerViewModel.Name,
                        FilePath = path,
                        Size = (int)new FileInfo(path).Length,
                        Manufacturer = manufacturer,
                        SupportedPrinterModels = supportedPrinters,
                        Version = version
                    };
                    // Runs synchronously inside the task; the returned object carries both the
                    // result code and the drive to report on success.
                    var uploadResult = _printerDriveManager.UploadPrinterDrive(printerDrive, OnProgress, _cancelTokenSource);
                    var result = uploadResult.Result;
                    if (result == UploadPrinterDriveResult.Successful)
                    {
                        UploadingStart = false;
                        PushStart = true;
                        UploadPrinterDriveStarted?.Invoke(this, uploadResult.PrinterDrive);
                    }
                    else
                    {
                        // The enum member's name becomes the error key shown to the user.
                        UpdateAfterUploadFailed(result.ToString());
                    }
                });
                _task.Start();
                await _task;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Upload printer drive error: {e}");
                string error = "UploadFailed";
                // An exception that occurs after Cancel was pressed is reported as a cancellation
                // rather than a failure.
                if (_cancelTokenSource.IsCancellationRequested)
                {
                    error = "UploadCancelled";
                }
                UpdateAfterUploadFailed(error);
            }
            finally
            {
                // Progress returns to zero after success, failure or cancellation alike.
                Percent = 0;
            }
        }

        /// <summary>
        /// Progress callback handed to the upload manager.
        /// </summary>
        public void OnProgress(double s)
        {
            Percent = s;
        }

        /// <summary>
        /// Reuses the path of the last attempt; it does nothing if no local upload has been
        /// started.
        /// </summary>
        private void OnRetry(object obj)
        {
            if (string.IsNullOrEmpty(_filePath))
            {
                return;
            }

            PushLocalPrinterDriveAsync(_filePath);
        }

        private void OnCancel(object obj)
        {
            if (_cancelTokenSource != null && !_cancelTokenSource.IsCancellationRequested)
            {
                _cancelTokenSource.Cancel();
            }
        }

        /// <summary>
        /// The Cancel and Retry buttons swap only while UploadingStart is true.
        /// </summary>
        private void UpdateAfterUploadFailed(string errorMsg)
        {
            ErrorMsg = errorMsg;
            if (UploadingStart)
            {
                RetryUploadCommand.IsVisible = true;
                CancelPrinterDriveUploadingCommand.IsVisible = false;
            }
        }

        /// <summary>
        /// Opens the cloud driver picker filtered by the printer's manufacturer. The selection
        /// handler is attached only while the page is shown and is always detached in finally.
        /// </summary>
        private async void OnChooseCloudDriver(object obj)
        {
            var pageViewModel = new ChoosePrinterDrivePageViewModel(_printerViewModel.Manufacturer);
            try
            {
                var uIManager = AppManager.Instance.GetManager<IUIManager>();
                pageViewModel.PrinterDriveSelected += OnPrinterDriveSelected;
                await uIManager.ShowPageAsync<IChoosePrinterDrivePageViewModel>(pageViewModel);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Open ChoosePrinterDrivePageViewModel error:{e}");
            }
            finally
            {
                pageViewModel.PrinterDriveSelected -= OnPrinterDriveSelected;
            }
        }

        /// <summary>
        /// Leaves the same end state as a successful local upload.
        /// </summary>
        private void OnPrinterDriveSelected(object sender, PrinterDrive e)
        {
            UploadingStart = false;
            PushStart = true;
            UploadPrinterDriveStarted?.Invoke(this, e);
        }
    }
}
