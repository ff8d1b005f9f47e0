/*
 * Bindable entry of a version list holding a display name, a checked flag, a custom flag and a
 * fixed VersionType. Each setter raises change notification only when the value really changes.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class VersionItemViewModel : ViewModel
    {
        private string _versionName;

        private bool _isChecked;

        private bool _isCustom;

        /// <summary>
        /// Set once in the constructor and never changed, so it raises no notification.
        /// </summary>
        public VersionType ItemType { get; }

        public string VersionName
        {
            get
            {
                return _versionName;
            }
            set
            {
                if (_versionName != value)
                {
                    _versionName = value;
                    OnPropertyChanged(() => VersionName);
                }
            }
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged(() => IsChecked);
                }
            }
        }

        public bool IsCustom
        {
            get
            {
                return _isCustom;
            }
            set
            {
                if (_isCustom != value)
                {
                    _isCustom = value;
                    OnPropertyChanged(() => IsCustom);
                }
            }
        }

        /// <summary>
        /// Name and custom flag go through their setters. IsChecked stays false until the list sets
        /// it.
        /// </summary>
        public VersionItemViewModel(string versionName, bool isCustom, VersionType type)
        {
            VersionName = versionName;
            IsCustom = isCustom;
            ItemType = type;
        }
    }
}
