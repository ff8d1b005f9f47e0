/*
 * Binds a selected index to a ChoiceParameterInfo, whose Value keeps the index as decimal text.
 * Changing SelectedIndex rewrites that text, while construction and Update parse it back into the
 * index without writing it again.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SystemSettingChoiceParameterViewModel : SystemSettingItemViewModel
    {
        private ChoiceParameterInfo _choiceParameterInfo;
        private int _selectedIndex;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    // Stored as text, for example index 3 becomes "3".
                    _choiceParameterInfo.Value = _selectedIndex.ToString();
                    OnPropertyChanged(() => SelectedIndex);
                }
            }
        }

        public IEnumerable<string> Items { get; }

        public SystemSettingChoiceParameterViewModel(ChoiceParameterInfo choiceParameterInfo)
            : base(choiceParameterInfo)
        {
            _choiceParameterInfo = choiceParameterInfo;
            // A null or non-numeric Value makes TryParse yield 0, so the first item is selected.
            int.TryParse(choiceParameterInfo.Value, out _selectedIndex);
            Items = choiceParameterInfo.Items;
        }

        public override void Update(NameItemSettingInfo nameItemSettingInfo)
        {
            if (nameItemSettingInfo is ChoiceParameterInfo choiceParameterInfo)
            {
                _choiceParameterInfo = choiceParameterInfo;
                // Writes the field directly, so the setter's write-back is skipped: unparsable
                // text stays in the info while the index shows 0, and the notification must be
                // raised by hand.
                int.TryParse(choiceParameterInfo.Value, out _selectedIndex);
                OnPropertyChanged(() => SelectedIndex);
            }
        }

        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            // Returns the held info object, edited or not.
            return _choiceParameterInfo;
        }
    }
}
