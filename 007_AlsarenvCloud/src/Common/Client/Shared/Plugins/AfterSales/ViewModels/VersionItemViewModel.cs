/*
 * Bindable list item for a version choice, holding a name, checked and custom flags and a fixed
 * VersionType.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class VersionItemViewModel:ViewModel
    {
        private string _versionName;

        private bool _isChecked;

        private bool _isCustom;

        /// <summary>
        /// ItemType
        /// </summary>
        public VersionType ItemType { get; }

        /// <summary>
        /// VersionName
        /// </summary>
        public string VersionName
        {
            get => _versionName;
            set
            {
                if (_versionName != value)
                {
                    _versionName = value;
                    OnPropertyChanged(()=> VersionName);
                }
            }
        }

        /// <summary>
        /// IsChecked
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // The early return avoids raising PropertyChanged when the value is unchanged.
                if (_isChecked == value) return;
                _isChecked = value;
                OnPropertyChanged(()=> IsChecked);
            }
        }

        /// <summary>
        /// IsCustom
        /// </summary>
        public bool IsCustom
        {
            get => _isCustom;
            set
            {
                if (_isCustom == value) return;
                _isCustom = value;
                OnPropertyChanged(()=> IsCustom);
            }
        }

        public VersionItemViewModel(string versionName, bool isCustom, VersionType type)
        {
            // Assigning through the setters raises PropertyChanged during construction; IsChecked
            // is not a constructor argument and starts false.
            VersionName = versionName;
            IsCustom = isCustom;
            // ItemType is get-only, so the type chosen here cannot change for the item's lifetime.
            ItemType = type;
        }
    }
}
