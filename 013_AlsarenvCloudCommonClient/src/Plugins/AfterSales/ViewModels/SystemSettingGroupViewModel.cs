/*
 * A group of setting items that builds one child view model per incoming item, keeps the children
 * matched by Key across refreshes, and gathers their edits back into a GroupSettingInfo. Update
 * removes children whose keys have gone, updates those that remain in place, and creates new ones
 * through CreateItemViewModel. Hidden children are left out of both validation and the collected
 * edits.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SystemSettingGroupViewModel : SystemSettingItemViewModel
    {
        public ObservableCollection<SystemSettingItemViewModel> Items { get; private set; }

        public SystemSettingGroupViewModel(GroupSettingInfo groupSettingInfo) : base(groupSettingInfo)
        {
            Items = new ObservableCollection<SystemSettingItemViewModel>();
            Update(groupSettingInfo);
        }

        public override void Update(NameItemSettingInfo settingInfo)
        {
            if (settingInfo is GroupSettingInfo groupSettingInfo)
            {
                // Removal runs first and is materialised with ToList, because Items cannot be
                // changed while the query over it is being enumerated.
                var removes = Items.Where(a => groupSettingInfo.Items.All(p => p.Key != a.Key)).ToList();
                foreach (var remove in removes)
                {
                    Items.Remove(remove);
                }

                foreach (var item in groupSettingInfo.Items)
                {
                    // Matching is by Key, so a child that stays in the incoming list keeps its
                    // existing view model across refreshes.
                    var group = Items.FirstOrDefault(m => m.Key == item.Key);
                    if (group == null)
                    {
                        Items.Add(CreateItemViewModel(item));
                    }
                    else
                    {
                        group.Update(item);
                    }
                }
            }
           
        }

        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            // Only visible children are asked, and children returning null are dropped; for
            // example, three visible children where one returns null give a group with two items.
            var infos = Items.Where(i => i.IsVisible).Select(i => i.GetModifiedSettingInfo()).Where(i => i != null).ToList();
            if (infos.Any())
            {
                return new GroupSettingInfo()
                {
                    Key = this.Key,
                    Items = infos
                };
            }
            // Null tells the caller this group has nothing to report;
            // SystemSettingListPageViewModel skips it.
            return null;
        }

        public override bool IsValid()
        {
            // An empty or all-hidden group counts as valid, since All is true on no elements.
            return Items.Where(g => g.IsVisible).All(i => i.IsValid());
        }

        protected SystemSettingItemViewModel CreateItemViewModel(NameItemSettingInfo item)
        {
            // Tests run top to bottom and the first match wins. An info type that passes more than
            // one check gets the earlier view model, such as ExtendCommandSettingInfo before
            // CommandSettingInfo.
            if (item is FeatureItemInfo featureItemInfo)
            {
                return new FeatureItemViewModel(featureItemInfo);
            }
            else if (item is ApplyLicenseInfo applyLicenseInfo)
            {
                return new ApplyLicenseItemViewModel(applyLicenseInfo);
            }
            else if (item is BoolParameterInfo boolParameterInfo)
            {
                return new SystemSettingBoolParameterViewModel(boolParameterInfo);
            }
            else if (item is ExtendCommandSettingInfo extendCommandSettingInfo)
            {
                return new SystemSettingExtendCommandParameterViewModel(extendCommandSettingInfo);
            }
            if (item is CommandSettingInfo commandSettingInfo)
            {
                return new SystemSettingCommandParameterViewModel(commandSettingInfo);
            }
            else if (item is StringParameterInfo stringParameterInfo)
            {
                // The key is compared with StringParameterInfo property names through nameof.
                // These two keys get address and port editors, and all other strings get a plain
                // string editor.
                switch (stringParameterInfo.Key)
                {
                    case nameof(StringParameterInfo.DICOMStorageSCPAddress):
                        return new IPAddressParameterViewModel(stringParameterInfo);
                    case nameof(StringParameterInfo.DICOMStorageSCPPort):
                        return new PortParameterViewModel(stringParameterInfo);
                    default:
                        return new SystemSettingStringParameterViewModel(stringParameterInfo);
                }
            }
            else if (item is ChoiceParameterInfo choiceParameterInfo)
            {
                return new SystemSettingChoiceParameterViewModel(choiceParameterInfo);
            }
            else if (item is GroupSettingInfo groupSettingInfo)
            {
                return new SystemSettingGroupViewModel(groupSettingInfo);
            }
            return null;
        }
    }
}
