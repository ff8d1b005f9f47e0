/*
 * Top-level settings page that keeps one group view model per incoming group, keyed by Key, and
 * builds a ListPageSettingInfo holding only the groups that report edited items. Update mirrors
 * the group list the same way SystemSettingGroupViewModel mirrors its items. Validation covers
 * visible groups only.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SystemSettingListPageViewModel : SystemSettingItemViewModel
    {
        private SystemSettingGroupViewModel _selectedGroup;

        public ListPageSettingInfo ListPageSettingInfo { get; }
        public ObservableCollection<SystemSettingGroupViewModel> Groups { get; }

        public event global::System.EventHandler SelectedGroupChanged; 
        public SystemSettingGroupViewModel SelectedGroup
        {
            get { return _selectedGroup; }
            set
            {
                if (_selectedGroup != value)
                {
                    _selectedGroup = value;
                    OnPropertyChanged(() => SelectedGroup);
                }
            }
        }

        public SystemSettingListPageViewModel(ListPageSettingInfo listPageSettingInfo) : base(listPageSettingInfo)
        {
            this.ListPageSettingInfo = listPageSettingInfo;
            Groups = new ObservableCollection<SystemSettingGroupViewModel>();
            Update(listPageSettingInfo);
        }

        /// <summary>
        /// This is an overload rather than an override of the base Update, so it runs only when the
        /// argument is typed as ListPageSettingInfo.
        /// </summary>
        public void Update(ListPageSettingInfo listPageSettingInfo)
        {
            // Removed groups are collected with ToList before removing, so Groups is not changed
            // during the query.
            var removes = Groups.Where(a => listPageSettingInfo.Groups.All(p => p.Key != a.Key)).ToList();
            foreach (var remove in removes)
            {
                Groups.Remove(remove);
            }

            foreach (var group in listPageSettingInfo.Groups)
            {
                var groupInfo = Groups.FirstOrDefault(m => m.Key == group.Key);
                // Only new groups go through this choice; an existing "Storage" group is updated
                // in place and keeps the view model type it already has.
                if (groupInfo == null)
                {
                    //硬编码处理，某个group需要新的ui显示，专门处理
                    if (group.Key == "Storage")
                        Groups.Add(new DicomStorageGroupViewModel(group));
                    else
                    Groups.Add(new SystemSettingGroupViewModel(group));
                }
                else
                {
                    groupInfo.Update(group);
                }
            }
        }

        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            // A new info is built on each call and always gets an empty, non-null Groups list, so
            // a page with no edits returns an info with zero groups rather than null.
            var listPageSettingInfo = new ListPageSettingInfo
            {
                Key = this.Key,
            };

            listPageSettingInfo.Groups = new global::System.Collections.Generic.List<GroupSettingInfo>();

            var groups = Groups.Where(g => g.IsVisible);
            foreach (var groupViewModel in groups)
            {
                var groupSettingInfo = groupViewModel.GetModifiedSettingInfo();
                if (groupSettingInfo != null)
                {
                    // Groups that return null, and group infos without items, are skipped.
                    if (groupSettingInfo is GroupSettingInfo groupInfo)
                    {
                        if (groupInfo.Items.Any())
                            listPageSettingInfo.Groups.Add(groupInfo);
                    }
                }
            }
            return listPageSettingInfo;
        }

        public override bool IsValid()
        {
            // With no visible groups, the page counts as valid.
            return Groups.Where(g => g.IsVisible).All(i => i.IsValid());
        }
    }
}
