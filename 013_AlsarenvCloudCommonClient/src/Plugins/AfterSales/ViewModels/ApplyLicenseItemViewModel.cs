/*
 * Collects a license string from the user, checks its format with Validator and passes it on
 * through the LicenseApplied event when ApplyCommand runs; it does not apply the license itself.
 * Each accepted change to License makes ApplyCommand re-query CanApplyLicense. That check also
 * writes ApplyLicenseResult, so the result text reflects the latest availability check rather than
 * any applied outcome.
 */
using System;
using System.Runtime.CompilerServices;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class ApplyLicenseItemViewModel : SystemSettingItemViewModel
    {
        private string _license;
        private string _applyLicenseResult;

        public event EventHandler<string> LicenseApplied;
        public string ApplyLicenseDescription { get; }

        public string License
        {
            get { return _license; }
            set
            {
                if (_license != value)
                {
                    // Text that Validator.IsChinese flags is dropped: the stored value stays as it
                    // was and no change notification is raised.
                    if (!string.IsNullOrEmpty(value) && Validator.IsChinese(value))
                    {
                        return;
                    }
                    _license = value;
                    // Makes the command re-run CanApplyLicense, which enables or disables the
                    // button and refreshes ApplyLicenseResult for the new text.
                    ApplyCommand.OnCanExecuteChanged();
                    OnPropertyChanged(() => License);
                }
            }
        }
        public ButtonCommand ApplyCommand { get; }

        public string ApplyLicenseResult
        {
            get { return _applyLicenseResult; }
            set
            {
                if (_applyLicenseResult != value)
                {
                    _applyLicenseResult = value;
                    OnPropertyChanged(() => ApplyLicenseResult);
                }
            }
        }

        public ApplyLicenseItemViewModel(ApplyLicenseInfo applyLicenseInfo) : base(applyLicenseInfo)
        {
            ApplyLicenseDescription = applyLicenseInfo.ApplyLicenseDescription;
            ApplyCommand = new ButtonCommand(OnApply, "", CanApplyLicense);
        }

        private bool CanApplyLicense(object arg)
        {
            // Cleared first so that an empty or well-formed license shows no message; only a
            // format failure leaves the "LicenseFormatInvalid" key set.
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
            LicenseApplied?.Invoke(this, License);
        }
    }
}
