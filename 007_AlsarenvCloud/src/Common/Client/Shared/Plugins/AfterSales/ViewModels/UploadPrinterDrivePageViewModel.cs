/*
 * Uploads a printer driver package from a zip file. OnStart validates the form and then runs a
 * task that unpacks the zip into a per-account DriveTemp folder and reads the driver infos. The
 * task keeps only printer-class drivers, which must all be signed and share one manufacturer. It
 * builds a PrinterDrive from the first driver and the form fields, then hands it to the printer
 * drive manager with OnProgress and the cancellation source. A cancel request sets "Canceling",
 * and failures after the upload starts go through UpdateAfterUploadFailed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class UploadPrinterDrivePageViewModel : ModalPageViewModel, IUploadPrinterDrivePageViewModel
    {
        private readonly IDriveHelper _driveHelper;

        private readonly IUIManager _uiManager;

        private readonly IPrinterDriveManager _printerDriveManager;

        /// <summary>
        /// Scratch folder under the account folder, deleted and refilled on each upload.
        /// </summary>
        private readonly string _driveTempPath;

        /// <summary>
        /// Created anew on each start; both cancel handlers and the task's checkpoints read it.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource;

        /// <summary>
        /// Read only by CancelUploading, to check that an upload is actually running.
        /// </summary>
        private Task _task;

        private string _name;

        private string _filePath;

        private string _errorMsg;

        private bool _uploadStart;

        private int _percent;

        private string _percentStr;

        private string _selectedPlatform;

        public event EventHandler UploadPrinterDriveSucessEvent;

        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        public string FilePath
        {
            get => _filePath;
            set
            {
                if (_filePath != value)
                {
                    _filePath = value;
                    OnPropertyChanged(() => FilePath);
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

        public bool UploadStart
        {
            get => _uploadStart;
            set
            {
                if (_uploadStart == value) return;
                _uploadStart = value;
                OnPropertyChanged(()=> UploadStart);
            }
        }

        public int Percent
        {
            get => _percent;
            set
            {
                if (_percent == value) return;
                _percent = value;
                OnPropertyChanged(() => Percent);
            }
        }

        public string PercentStr
        {
            get => _percentStr;
            set
            {
                if (_percentStr != value)
                {
                    _percentStr = value;
                    OnPropertyChanged(() => PercentStr);
                }
            }
        }

        public ButtonCommand StartCommand { get; private set; }

        public ButtonCommand CancelCommand { get; private set; }

        public string SelectedPlatform
        {
            get => _selectedPlatform;
            set
            {
                if (_selectedPlatform != value)
                {
                    _selectedPlatform = value;
                    OnPropertyChanged(() => SelectedPlatform);
                }
            }
        }

        /// <summary>
        /// Three fixed choices; the third is the translated "NotLimited" label.
        /// </summary>
        public IEnumerable<string> Platforms { get; }

        public UploadPrinterDrivePageViewModel()
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _driveHelper = platformManager?.DeviceManager.DriveHelper;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _printerDriveManager = AppManager.Instance.GetManager<IPrinterDriveManager>();

            StartCommand = new ButtonCommand(OnStart, "Start");
            CancelCommand = new ButtonCommand(OnCancel, "Cancel") { IsVisible = false };

            _driveTempPath = Path.Combine(platformManager.AccountIdFolder, "DriveTemp");

            Platforms = new List<string>
            {
                "Win7",
                "Win10",
                TranslateHelper.Translate("NotLimited"),
            };
        }

        /// <summary>
        /// Cancel uploading
        /// </summary>
        public void CancelUploading()
        {
            // Unlike OnCancel, this also requires the task to be running, so calling it before or
            // after an upload does nothing.
            if(_task != null && _task.Status == TaskStatus.Running && _cancelTokenSource != null && !_cancelTokenSource.IsCancellationRequested)
            {
                _cancelTokenSource.Cancel();
                ErrorMsg = "Canceling";
            }
        }

        private void OnCancel(object obj)
        {
            // Cancellation is cooperative: this only sets "Canceling". The task reports
            // "UploadCancelled" at its next checkpoint, or when the upload ends in an exception.
            if (_cancelTokenSource != null && !_cancelTokenSource.IsCancellationRequested)
            {
                _cancelTokenSource.Cancel();
                ErrorMsg = "Canceling";
            }
        }

        private async void OnStart(object obj)
        {
            try
            {
                ErrorMsg = string.Empty;
                // The checks run in order and stop at the first problem, so only one error shows
                // at a time.
                if (string.IsNullOrEmpty(Name))
                {
                    ErrorMsg = "EmptyDesignation";
                    return;
                }

                if (string.IsNullOrEmpty(SelectedPlatform))
                {
                    ErrorMsg = "EmptySupportedPlatforError";
                    return;
                }

                if (!File.Exists(FilePath))
                {
                    ErrorMsg = "NoFile";
                    return;
                }

                var fileInfo = new FileInfo(FilePath);
                var fileSize = fileInfo.Length;
                // The limit is int.MaxValue because the size is later cast to int for
                // PrinterDrive.Size.
                if (fileSize > 2147483647L)
                {
                    ErrorMsg = "UploadFileTooLarge";
                    return;
                }

                StartCommand.IsVisible = false;
                CancelCommand.IsVisible = true;
                UploadStart = true;
                _cancelTokenSource = new CancellationTokenSource();
                // The token only stops the task if it is cancelled before the task begins; once
                // the task is running, cancellation is seen through the explicit checks below.
                _task = new Task(() =>
                {
                    if (Directory.Exists(_driveTempPath))
                    {
                        // Old contents are removed first because ZipFile.ExtractToDirectory throws
                        // when a target file already exists.
                        DirectoryHelper.DeleteDirectory(_driveTempPath);
                    }

                    ZipFile.ExtractToDirectory(FilePath, _driveTempPath);
                    if (_cancelTokenSource.IsCancellationRequested)
                    {
                        UpdateAfterUploadFailed("UploadCancelled");
                        return;
                    }

                    var driverInfos = _driveHelper.GetDriverInfos(_driveTempPath);
                    if (_cancelTokenSource.IsCancellationRequested)
                    {
                        UpdateAfterUploadFailed("UploadCancelled");
                        return;
                    }

                    var printerDrivers = driverInfos.Where(p =>
                        !string.IsNullOrEmpty(p.Class) && p.Class.ToLower().Contains("Printer".ToLower()));
                    if (!printerDrivers.Any())
                    {
                        UpdateAfterUploadFailed("NotPrinterDrive");
                        return;
                    }

                    // Example: unsigned drivers named A and B produce the translated message
                    // formatted with "A,B".
                    var notSignedDriverNames = printerDrivers.Where(p => !p.HasDigitalSignature).Select(p => p.Name);
                    if (notSignedDriverNames.Any())
                    {
                        var driverNames = string.Join(",", notSignedDriverNames);
                        var errorMsg = string.Format(TranslateHelper.Translate("PrinterDriverHasNoDigitalSignature"), driverNames); 
                        UpdateAfterUploadFailed(errorMsg);
                        return;
                    }

                    var manufacturers = printerDrivers.Select(p => p.Manufacturer).Distinct();
                    // Drivers from more than one manufacturer are refused, because the package is
                    // stored under a single Manufacturer taken from the first driver.
                    if (manufacturers.Count() > 1)
                    {
                        UpdateAfterUploadFailed("MultiManufacturerPrinterDriveHint");
                        return;
                    }

                    // The first printer driver supplies the manufacturer and version; the model
                    // names come from all printer drivers.
                    var master = printerDrivers.First();
                    var manufacturer = master.Manufacturer;
                    var masterVersion = master.Version;
                    var printerModels = printerDrivers.Select(i => i.Name);
                    var printerDrive = new PrinterDrive
                    {
                        Name = Name,
                        Manufacturer = manufacturer,
                        FilePath = FilePath,
                        Size = (int)fileSize,
                        SupportedPrinterModels = printerModels,
                        Version = masterVersion,
                        SupportedPlatform = SelectedPlatform
                    };

                    // .Result blocks this worker thread until the manager finishes. A fault
                    // surfaces as an exception, which reaches OnStart's catch through the await.
                    var result = _printerDriveManager.UploadPrinterDrive(printerDrive, OnProgress, _cancelTokenSource).Result;
                    if (result == UploadPrinterDriveResult.Successful)
                    {
                        UploadPrinterDriveSucessEvent?.Invoke(this, EventArgs.Empty);
                        _uiManager.ShowHintMessage("ReportUploadSuccess");
                        // On success the page closes instead of resetting its buttons.
                        OnClosedRequest();
                    }
                    else
                    {
                        // The failure text is the name of the enum member returned.
                        UpdateAfterUploadFailed(result.ToString());
                    }
                }, _cancelTokenSource.Token);

                _task.Start();
                await _task;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Upload printer drive error: {ex}");
                var errorMsg = "UploadFailed";
                // Any exception after a cancel request is reported as a cancellation rather than a
                // failure.
                if (_cancelTokenSource.IsCancellationRequested)
                {
                    errorMsg = "UploadCancelled";
                }

                UpdateAfterUploadFailed(errorMsg);
            }
            finally
            {
                // Runs on every exit, including the validation returns, so the progress display is
                // reset each time.
                PercentStr = string.Empty;
                Percent = 0;
            }
        }

        /// <summary>
        /// Puts the page back in its pre-upload state so Start can be pressed again, while leaving
        /// the error visible.
        /// </summary>
        private void UpdateAfterUploadFailed(string errorMsg)
        {
            ErrorMsg = errorMsg;
            StartCommand.IsVisible = true;
            CancelCommand.IsVisible = false;
            UploadStart = false;
        }

        private void OnProgress(double s)
        {
            // Example: s = 0.5 gives Percent 50 and PercentStr "50%"; s is treated as a fraction,
            // not a percentage.
            Percent = (int)(s * 100);
            PercentStr = $"{Math.Round(s, 3) * 100}%";
        }
    }
}
