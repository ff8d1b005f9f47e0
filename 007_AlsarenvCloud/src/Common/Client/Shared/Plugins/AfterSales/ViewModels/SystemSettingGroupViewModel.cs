/*
 * Keeps a collection of child row view models in step with a GroupSettingInfo, matching them by
 * Key. Update removes rows whose keys are gone, refreshes the matching ones in place and builds
 * new ones through CreateItemViewModel, choosing the view model from the info's runtime type. For
 * saving, GetModifiedSettingInfo gathers non-null results from visible rows into a fresh
 * GroupSettingInfo, and IsValid requires every visible row to be valid; hidden rows count for
 * neither.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SystemSettingGroupViewModel : SystemSettingItemViewModel
    {
        public ObservableCollection<SystemSettingItemViewModel> Items { get; private set; }

        public SystemSettingGroupViewModel(GroupSettingInfo groupSettingInfo)
            : base(groupSettingInfo)
        {
            Items = new ObservableCollection<SystemSettingItemViewModel>();
            // Items is empty at this point, so every incoming info is built as a new row.
            Update(groupSettingInfo);
        }
        public override void Update(NameItemSettingInfo settingInfo)
        {
            if (settingInfo is GroupSettingInfo groupSettingInfo)
            {
                // The list is materialized first because removing from Items while enumerating a
                // live query over it would fail. Example: rows A, B, C and incoming B, C, D leave
                // A removed, B and C updated, and D appended at the end.
                var removeds = Items.Where(a => groupSettingInfo.Items.All(p => p.Key != a.Key)).ToList();
                foreach (var removed in removeds)
                {
                    Items.Remove(removed);
                }

                foreach (var item in groupSettingInfo.Items)
                {
                    // Only the first match is used, so a key that appears twice in the incoming
                    // list updates the same row twice.
                    var system = Items.FirstOrDefault(m => m.Key == item.Key);
                    if (system == null)
                    {
                        Items.Add(CreateItemViewModel(item));
                    }
                    else
                    {
                        system.Update(item);
                    }
                }
            }
        }
        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            // Rows whose GetModifiedSettingInfo returns null, such as the base, feature, license
            // and command rows, drop out here.
            var list = Items.Where(i => i.IsVisible).Select(i => i.GetModifiedSettingInfo()).Where(i => i != null).ToList();
            if (list.Any())
            {
                return new GroupSettingInfo
                {
                    Key = Key,
                    Items = list
                };
            }
            // Null tells the caller that this group has nothing to save.
            return null;
        }

        public override bool IsValid()
        {
            return Items.Where(g => g.IsVisible).All(i => i.IsValid());
        }

        /// <summary>
        /// Branch order matters: ExtendCommandSettingInfo is accepted by the CommandSettingInfo
        /// constructor, so it is tested first to keep it out of the plain command branch.
        /// </summary>
        protected SystemSettingItemViewModel CreateItemViewModel(NameItemSettingInfo item)
        {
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
            else if (item is CommandSettingInfo commandSettingInfo)
            {
                return new SystemSettingCommandParameterViewModel(commandSettingInfo);
            }
            else if (item is StringParameterInfo stringParameterInfo)
            {
                // Two string keys get dedicated view models; any other key gets the generic string
                // row.
                switch (stringParameterInfo.Key)
                {
                    case "DICOMStorageSCPAddress":
                        return new IPAddressParameterViewModel(stringParameterInfo);
                    case "DICOMStorageSCPPort":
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

            // An unrecognized info type yields null.
            return null;
        }

    }
}
