/*
 * Base for every setting view model: takes Key and the display description from the info. It
 * offers defaults that subclasses override: a no-op Update, a null GetModifiedSettingInfo and an
 * IsValid that returns true.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public abstract class SystemSettingItemViewModel : ViewModel
    {
        public string Key { get; }

        protected SystemSettingItemViewModel(NameItemSettingInfo nameItemSettingInfo)
        {
            Key = nameItemSettingInfo.Key;
            Description = nameItemSettingInfo.Name;
        }

        public virtual void Update(NameItemSettingInfo nameItemSettingInfo)
        {
        }
        /// <summary>
        /// Null means there is no change to report; the group and page callers drop null results.
        /// </summary>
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
