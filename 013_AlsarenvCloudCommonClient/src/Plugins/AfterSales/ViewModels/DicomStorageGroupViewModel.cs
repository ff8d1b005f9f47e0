/*
 * Extends a settings group so the storage SCP subgroup is shown only while the DICOM storage
 * enable flag is on. Update lets the base fill Items, finds the flag and the subgroup by key,
 * subscribes to the flag's changes and applies its current value. The handler keeps the two in
 * step, and DoDispose removes the subscription.
 */
using System.ComponentModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class DicomStorageGroupViewModel : SystemSettingGroupViewModel
    {
        private SystemSettingBoolParameterViewModel _storageEnabledParameter;
        private SystemSettingGroupViewModel _storageSCPGroupViewModel;

        public DicomStorageGroupViewModel(GroupSettingInfo groupSettingInfo) : base(groupSettingInfo)
        {
        }

        public override void Update(NameItemSettingInfo settingInfo)
        {
            // The base call fills Items, which the key lookups below search.
            base.Update(settingInfo);

            var storageEnabledParameter = Items.FirstOrDefault(i => i.Key == RemoteMaintenanceSystemSettingParameterConstants.DICOMEnableStorage);
            if (storageEnabledParameter != null)
            {
                // Kept in a field so the handler and DoDispose reach the same instance.
                _storageEnabledParameter = storageEnabledParameter as SystemSettingBoolParameterViewModel;

                _storageEnabledParameter.PropertyChanged += OnStorageEnabledParameterPropertyChanged;
            }

            var storageSCPGroupViewModel =
                Items.FirstOrDefault(i => i.Key == RemoteMaintenanceSystemSettingParameterConstants.StorageSCPSetting);
            if (storageSCPGroupViewModel != null)
            {
                _storageSCPGroupViewModel = storageSCPGroupViewModel as SystemSettingGroupViewModel;
            }

            // Applies the current flag once; the handler only reacts to later changes.
            _storageSCPGroupViewModel.IsVisible = _storageEnabledParameter.Value;
        }

        private void OnStorageEnabledParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the Value property affect visibility.
            if (e.PropertyName == "Value")
            {
                _storageSCPGroupViewModel.IsVisible = _storageEnabledParameter.Value;
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            if (_storageEnabledParameter != null)
            {
                _storageEnabledParameter.PropertyChanged -= OnStorageEnabledParameterPropertyChanged;
            }
        }
    }
}
