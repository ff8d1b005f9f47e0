/*
 * Top-level page view model that keeps a collection of group view models in step with a
 * ListPageSettingInfo, matching by Key exactly as a group does with its rows.
 * GetModifiedSettingInfo builds a new page info holding only the visible groups that report items,
 * and IsValid checks the visible groups.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SystemSettingListPageViewModel : SystemSettingItemViewModel
    {
        public ListPageSettingInfo ListPageSettingInfo { get; }

        public ObservableCollection<SystemSettingGroupViewModel> Groups { get; }

        public event System.EventHandler SelectedGroupChanged;

        private SystemSettingGroupViewModel _selectedGroup;

        public SystemSettingGroupViewModel SelectedGroup
        {
            get => _selectedGroup;
            set
            {
                if (_selectedGroup != value)
                {
                    _selectedGroup = value;
                    OnPropertyChanged(() => SelectedGroup);
                }
            }
        }

        /// <summary>
        /// ListPageSettingInfo keeps this constructor's object; Update does not replace it.
        /// </summary>
        public SystemSettingListPageViewModel(ListPageSettingInfo listPageSettingInfo)
            : base(listPageSettingInfo)
        {
            ListPageSettingInfo = listPageSettingInfo;
            Groups = new ObservableCollection<SystemSettingGroupViewModel>();
            Update(listPageSettingInfo);
        }

        /// <summary>
        /// An overload, not an override: it runs only when the argument's static type is
        /// ListPageSettingInfo, and a call typed as NameItemSettingInfo reaches the base no-op.
        /// </summary>
        public void Update(ListPageSettingInfo listPageSettingInfo)
        {
            // Materialized before removal so Groups is not changed while the query enumerates it.
            var removeds = Groups.Where(a => listPageSettingInfo.Groups.All(p => p.Key != a.Key)).ToList();

            foreach (var removed in removeds)
            {
                Groups.Remove(removed);
            }

            foreach (var group in listPageSettingInfo.Groups)
            {
                var vm = Groups.FirstOrDefault(m => m.Key == group.Key);
                if (vm == null)
                {
                    // The "Storage" key picks DicomStorageGroupViewModel only when the group is
                    // first created; later refreshes update that same instance.
                    if (group.Key == "Storage")
                    {
                        Groups.Add(new DicomStorageGroupViewModel(group));
                    }
                    else
                    {
                        Groups.Add(new SystemSettingGroupViewModel(group));
                    }
                }
                else
                {
                    vm.Update(group);
                }
            }
        }

        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            // Unlike a group, the page always returns an info, with an empty Groups list when
            // nothing changed.
            var listPagerInfo = new ListPageSettingInfo()
            {
                Key = Key,
                Groups = new System.Collections.Generic.List<GroupSettingInfo>()
            };
            foreach (var group in Groups.Where(g => g.IsVisible))
            {
                var nameItemSettingInfo = group.GetModifiedSettingInfo();
                // The pattern test also skips the null a group returns when it has nothing to
                // save.
                if (nameItemSettingInfo is GroupSettingInfo groupSettingInfo
                    && groupSettingInfo.Items.Any())
                {
                    listPagerInfo.Groups.Add(groupSettingInfo);
                }
            }
            return listPagerInfo;
        }

        public override bool IsValid()
        {
            // Hidden groups never block validity.
            return Groups.Where(g => g.IsVisible).All(i => i.IsValid());
        }
    }
}
