/*
 * Base for every setting row: it keeps the info's Key for matching during refreshes and shows its
 * Name as Description. By default a row ignores Update, has nothing to save and counts as valid.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public abstract class SystemSettingItemViewModel : ViewModel
    {
        /// <summary>
        /// Groups and pages compare this with incoming info keys to decide whether to update, add
        /// or remove a row.
        /// </summary>
        public string Key { get; }

        protected SystemSettingItemViewModel(NameItemSettingInfo nameItemSettingInfo)
        {
            Key = nameItemSettingInfo.Key;

            Description = nameItemSettingInfo.Name;
        }

        public virtual void Update(NameItemSettingInfo nameItemSettingInfo)
        { }

        public virtual NameItemSettingInfo GetModifiedSettingInfo()
        {
            return null;
        }

        public virtual bool IsValid()
        {
            return true;
        }
    }
}
