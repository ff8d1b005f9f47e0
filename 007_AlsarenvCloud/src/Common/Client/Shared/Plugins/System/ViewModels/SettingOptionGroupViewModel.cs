/*
 * Holds an ordered set of setting options as one tab page; callers fill it through AddOption and
 * read it back through the read-only SettingOptions view, in insertion order.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
    using System.Collections.Generic;

    public class SettingOptionGroupViewModel : TabItemViewModel
    {
        private readonly List<ISettingOptionViewModel> _options;

        public IReadOnlyList<ISettingOptionViewModel> SettingOptions => _options;

        /// <summary>
        /// The tab description starts empty; callers set Description in an object initializer.
        /// </summary>
        public SettingOptionGroupViewModel() : base(string.Empty)
        {
            this._options = new List<ISettingOptionViewModel>();
        }

        public void AddOption(ISettingOptionViewModel optioin)
        {
            this._options.Add(optioin);
        }
    }
}
