/*
 * Extends a settings group so that the storage SCP subgroup is shown only while the DICOM storage
 * enable flag is on. After the base builds the items, Update finds both by key, applies the
 * current flag once and listens for later changes to the flag's Value. DoDispose removes that
 * listener.
 */
using System.ComponentModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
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
            base.Update(settingInfo);
            var storageEnabled = Items.FirstOrDefault(i => i.Key == RemoteMaintenanceSystemSettingParameterConstants.DICOMEnableStorage);
            if (storageEnabled != null)
            {
                _storageEnabledParameter = storageEnabled as SystemSettingBoolParameterViewModel;
                _storageEnabledParameter.PropertyChanged += OnStorageEnabledParameterPropertyChanged;
            }

            var storageSCPSetting = Items.FirstOrDefault(i => i.Key == RemoteMaintenanceSystemSettingParameterConstants.StorageSCPSetting);
            if (storageSCPSetting != null)
            {
                _storageSCPGroupViewModel = storageSCPSetting as SystemSettingGroupViewModel;
            }
            // Visibility is set only when both items were found and cast; if either is missing,
            // the subgroup's visibility is left as the base set it.
            if (_storageSCPGroupViewModel != null && _storageEnabledParameter != null)
            {
                _storageSCPGroupViewModel.IsVisible = _storageEnabledParameter.Value;
            }
        }

        private void OnStorageEnabledParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes on the flag are ignored; only Value drives the subgroup's
            // visibility.
            if (e.PropertyName == "Value" && _storageSCPGroupViewModel != null)
            {
                _storageSCPGroupViewModel.IsVisible = _storageEnabledParameter.Value;
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Unsubscribing stops the flag from calling back into a disposed group.
            if (_storageEnabledParameter != null)
            {
                _storageEnabledParameter.PropertyChanged -= OnStorageEnabledParameterPropertyChanged;
            }
        }
    }
}
