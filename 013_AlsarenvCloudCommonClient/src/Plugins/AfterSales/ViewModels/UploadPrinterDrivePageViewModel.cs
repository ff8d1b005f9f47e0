/*
 * Runs the modal page for uploading a printer driver package. OnStart checks the name, platform
 * and file, then runs a background task that extracts the zip into a "DriveTemp" folder under the
 * account folder. The task reads the driver entries through the drive helper and keeps those whose
 * class contains "printer" in any case. The package is refused if no entry is left, if any entry
 * is unsigned, or if entries name more than one manufacturer; otherwise a PrinterDrive built from
 * them goes to the printer drive manager with progress and cancellation. Success raises the
 * success event, shows a hint and asks the page to close. Each failure goes through
 * UpdateAfterUploadFailed, which shows the message and brings back the Start button.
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
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class UploadPrinterDrivePageViewModel : ModalPageViewModel, IUploadPrinterDrivePageViewModel
    {
        private readonly IDriveHelper _driveHelper;

        private readonly IUIManager _uiManager;

        private readonly IPrinterDriveManager _printerDriveManager;

        /// <summary>
        /// Extraction target, deleted and refilled on each start so files from an earlier package
        /// do not mix in.
        /// </summary>
        private readonly string _driveTempPath;

        /// <summary>
        /// Created anew on each start; both cancel paths cancel it, and the same source is handed
        /// to the upload manager.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource;

        /// <summary>
        /// Kept so CancelUploading can tell whether an upload is running.
        /// </summary>
        private Task _task;

        private string _name;

        private string _filePath;

        /// <summary>
        /// Holds a short message key, the name of the result enum value or, for unsigned drivers, a
        /// formatted text.
        /// </summary>
        private string _errorMsg;

        private bool _uploadStart;

        private int _percent;

        private string _percentStr;

        private string _selectedPlatform;

        /// <summary>
        /// Raised from inside the upload task just before the page asks to close.
        /// </summary>
        public event EventHandler UploadPrinterDriveSucessEvent;

        public string Name
        {
            get
            {
                return _name;
            }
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
            get
            {
                return _filePath;
            }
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
            get
            {
                return _errorMsg;
            }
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
            get
            {
                return _uploadStart;
            }
            set
            {
                if (_uploadStart != value)
                {
                    _uploadStart = value;
                    OnPropertyChanged(() => UploadStart);
                }
            }
        }

        public int Percent
        {
            get
            {
                return _percent;
            }
            set
            {
                if (_percent != value)
                {
                    _percent = value;
                    OnPropertyChanged(() => Percent);
                }
            }
        }

        public string PercentStr
        {
            get
            {
                return _percentStr;
            }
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
            get
            {
                return _selectedPlatform;
            }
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
        /// Two fixed platform names plus a translated entry meaning no limit.
        /// </summary>
        public IEnumerable<string> Platforms { get; }

        public UploadPrinterDrivePageViewModel()
        {
            IPlatformManager manager = AppManager.Instance.GetManager<IPlatformManager>();
            _driveHelper = manager?.DeviceManager.DriveHelper;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _printerDriveManager = AppManager.Instance.GetManager<IPrinterDriveManager>();
            StartCommand = new ButtonCommand(OnStart, "Start", null);
            CancelCommand = new ButtonCommand(OnCancel, "Cancel", null)
            {
                IsVisible = false
            };
            // The temp folder sits under the platform manager's account folder.
            _driveTempPath = Path.Combine(manager.AccountIdFolder, "DriveTemp");
            Platforms = new List<string>()
            {
                "Win7",
                "Win10",
                TranslateHelper.Translate("NotLimited")
            };
        }

        /// <summary>
        /// Cancels only while the task is Running; OnCancel skips that check.
        /// </summary>
        public void CancelUploading()
        {
            if (_task != null && _task.Status == TaskStatus.Running && _cancelTokenSource != null && !_cancelTokenSource.IsCancellationRequested)
            {
                _cancelTokenSource.Cancel();
                ErrorMsg = "Canceling";
            }
        }

        private void OnCancel(object obj)
        {
            if (_cancelTokenSource != null && !_cancelTokenSource.IsCancellationRequested)
            {
                _cancelTokenSource.Cancel();
                ErrorMsg = "Canceling";
            }
        }

        /// <summary>
        /// Validation stops at the first failure, so only one message is shown. The order is empty
        /// name, empty platform, missing file, then size.
        /// </summary>
        private async void OnStart(object obj)
        {
            long fileSize;
            try
            {
                ErrorMsg = string.Empty;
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
                FileInfo fileInfo = new FileInfo(FilePath);
                fileSize = fileInfo.Length;
                // The limit is int.MaxValue bytes, about 2 GiB, because the size is later stored
                // in an int through a cast.
                if (fileSize > 2147483647L)
                {
                    ErrorMsg = "UploadFileTooLarge";
                    return;
                }
                // The buttons switch before the task starts, so Start cannot be pressed twice
                // during one upload.
                StartCommand.IsVisible = false;
                CancelCommand.IsVisible = true;
                UploadStart = true;
                _cancelTokenSource = new CancellationTokenSource();
                // The token is also given to the task, so a cancel before the body begins makes
                // the task cancelled. The exception then lands in the catch, which reports
                // "UploadCancelled".
                _task = new Task(delegate
                {
                    if (Directory.Exists(_driveTempPath))
                    {
                        DirectoryHelper.DeleteDirectory(_driveTempPath);
                    }
                    // A file that is not a valid zip throws here and ends in the catch as
                    // "UploadFailed".
                    ZipFile.ExtractToDirectory(FilePath, _driveTempPath);
                    // Cancellation is checked only between steps; extraction and driver reading
                    // are not interrupted.
                    if (_cancelTokenSource.IsCancellationRequested)
                    {
                        UpdateAfterUploadFailed("UploadCancelled");
                    }
                    else
                    {
                        List<DriverInfo> driverInfos = _driveHelper.GetDriverInfos(_driveTempPath);
                        if (_cancelTokenSource.IsCancellationRequested)
                        {
                            UpdateAfterUploadFailed("UploadCancelled");
                        }
                        else
                        {
                            // This query is deferred and runs again for each later use: Any, the
                            // signature and manufacturer checks, First and the model list.
                            IEnumerable<DriverInfo> printerInfos = from i in driverInfos
                                where !string.IsNullOrEmpty(i.Class) && i.Class.ToLower().Contains("Printer".ToLower())
                                select i;
                            if (!printerInfos.Any())
                            {
                                UpdateAfterUploadFailed("NotPrinterDrive");
                            }
                            else
                            {
                                IEnumerable<string> unsignedNames;
                                if ((unsignedNames = from p in printerInfos
                                    where !p.HasDigitalSignature
                                    select p.Name).Any())
                                {
                                    // Unsigned names are joined with commas, e.g. "A,B", and
                                    // placed into the translated message's {0}.
                                    string arg = string.Join(",", unsignedNames);
                                    string errorMsg = string.Format(TranslateHelper.Translate("PrinterDriverHasNoDigitalSignature"), arg);
                                    UpdateAfterUploadFailed(errorMsg);
                                }
                                else if ((from p in printerInfos
                                    select p.Manufacturer).Distinct().Count() > 1)
                                {
                                    UpdateAfterUploadFailed("MultiManufacturerPrinterDriveHint");
                                }
                                else
                                {
                                    // The first printer entry supplies the manufacturer and
                                    // version for the whole package.
                                    DriverInfo driverInfo = printerInfos.First();
                                    string manufacturer = driverInfo.Manufacturer;
                                    string version = driverInfo.Version;
                                    // Passed on as an unevaluated query over the printer entries.
                                    IEnumerable<string> supportedPrinterModels = from i in printerInfos
                                        select i.Name;
                                    PrinterDrive driveInfo = new PrinterDrive
                                    {
                                        Name = Name,
                                        Manufacturer = manufacturer,
                                        FilePath = FilePath,
                                        Size = (int)fileSize,
                                        SupportedPrinterModels = supportedPrinterModels,
                                        Version = version,
                                        SupportedPlatform = SelectedPlatform
                                    };
                                    // Result blocks the task's thread until the upload ends; a
                                    // failure there reaches the catch through await.
                                    UploadPrinterDriveResult result = _printerDriveManager.UploadPrinterDrive(driveInfo, OnProgress, _cancelTokenSource).Result;
                                    if (result == UploadPrinterDriveResult.Successful)
                                    {
                                        UploadPrinterDriveSucessEvent?.Invoke(this, EventArgs.Empty);
                                        _uiManager.ShowHintMessage("ReportUploadSuccess");
                                        OnClosedRequest();
                                    }
                                    else
                                    {
                                        // Any other result is shown by its enum name.
                                        UpdateAfterUploadFailed(result.ToString());
                                    }
                                }
                            }
                        }
                    }
                }, _cancelTokenSource.Token);
                _task.Start();
                // await rethrows any exception from the task body here, so it reaches the catch
                // below.
                await _task;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Upload printer drive error: {ex}");
                string failedMsg = "UploadFailed";
                // A failure after cancelling is reported as a cancel rather than as a failure.
                if (_cancelTokenSource.IsCancellationRequested)
                {
                    failedMsg = "UploadCancelled";
                }
                UpdateAfterUploadFailed(failedMsg);
            }
            finally
            {
                // Runs on every path, including the early validation returns, leaving Percent at
                // 0.
                PercentStr = string.Empty;
                Percent = 0;
            }
        }

        /// <summary>
        /// Restores the page for another attempt. On success it is not called, since the page
        /// closes.
        /// </summary>
        private void UpdateAfterUploadFailed(string errorMsg)
        {
            ErrorMsg = errorMsg;
            StartCommand.IsVisible = true;
            CancelCommand.IsVisible = false;
            UploadStart = false;
        }

        /// <summary>
        /// s is a fraction of 1. Percent truncates, while the text first rounds the fraction to
        /// three places, so 0.4567 gives 45 and about "45.7%".
        /// </summary>
        private void OnProgress(double s)
        {
            Percent = (int)(s * 100.0);
            PercentStr = $"{Math.Round(s, 3) * 100.0}%";
        }
    }
}
