/*
 * A tab item with an empty header that holds an ordered list of setting options, appended through
 * AddOption and exposed read-only.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class SettingOptionGroupViewModel : TabItemViewModel
    {
        private readonly List<ISettingOptionViewModel> _options;

        public IReadOnlyList<ISettingOptionViewModel> SettingOptions => _options;

        public SettingOptionGroupViewModel() : base(string.Empty)
        {
            _options = new List<ISettingOptionViewModel>();
        }

        public void AddOption(ISettingOptionViewModel optioin)
        {
            // Duplicates and nulls are not rejected.
            _options.Add(optioin);
        }
    }
}
