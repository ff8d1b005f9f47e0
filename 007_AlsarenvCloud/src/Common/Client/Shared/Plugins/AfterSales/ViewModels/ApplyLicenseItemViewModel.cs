/*
 * Holds a license string typed by the user and exposes an apply command that is enabled only when
 * that string passes the terminal license format check. Each accepted edit asks the command to
 * report a can-execute change, and the check both decides enablement and clears or sets
 * ApplyLicenseResult. Running the command only raises LicenseApplied with the current license, so
 * the subscriber does the applying.
 */
using System;
using System.Runtime.CompilerServices;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class ApplyLicenseItemViewModel : SystemSettingItemViewModel
    {
        private string _license;
        private string _applyLicenseResult;

        public event EventHandler<string> LicenseApplied;

        public string ApplyLicenseDescription { get; }

        public string License
        {
            get => _license;
            set
            {
                if (_license != value)
                {
                    // Text flagged by Validator.IsChinese is dropped: the old license stays and no
                    // change is raised, while null or empty still gets through to clear it.
                    if (!string.IsNullOrEmpty(value) && Validator.IsChinese(value))
                    {
                        return;
                    }

                    _license = value;
                    ApplyCommand.OnCanExecuteChanged();
                    OnPropertyChanged(() => License);
                }
            }
        }

        public ButtonCommand ApplyCommand { get; }

        public string ApplyLicenseResult
        {
            get => _applyLicenseResult;
            set
            {
                if (_applyLicenseResult != value)
                {
                    _applyLicenseResult = value;
                    OnPropertyChanged(() => ApplyLicenseResult);
                }
            }
        }

        public ApplyLicenseItemViewModel(ApplyLicenseInfo applyLicenseInfo)
            : base(applyLicenseInfo)
        {
            ApplyLicenseDescription = applyLicenseInfo.ApplyLicenseDescription;
            ApplyCommand = new ButtonCommand(OnApply, "", CanApplyLicense);
        }

        /// <summary>
        /// Has a side effect: every evaluation resets ApplyLicenseResult, so an empty license
        /// disables the command with no message, and a badly formatted one disables it and sets
        /// "LicenseFormatInvalid".
        /// </summary>
        private bool CanApplyLicense(object arg)
        {
            ApplyLicenseResult = string.Empty;
            if (string.IsNullOrEmpty(License))
            {
                return false;
            }
            if (!Validator.IsTerminalValidLicense(License))
            {
                ApplyLicenseResult = "LicenseFormatInvalid";
                return false;
            }
            return true;
        }

        private void OnApply(object obj)
        {
            // With no subscribers nothing happens.
            LicenseApplied?.Invoke(this, License);
        }
    }
}
