/*
 * Builds one cell per group from IGroupManager at construction. It then applies the manager's
 * collection change events as incremental removes and adds. Every change to Groups runs on the
 * main dispatcher, since the events may come from other threads. Cells receive callbacks that set
 * and clear the page's IsBusy around a delete. DoDispose detaches the event.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// The page listing the user's groups (the community tab opens it, Mobile's
    /// GroupListPage shows Groups and IsBusy). It follows IGroupManager's group collection; a row's delete leaves or
    /// dismisses the group and keeps the page busy meanwhile.
    /// </summary>
    public class GroupListPageViewModel : BasePageViewModel, IGroupListPageViewModel
    {
        private readonly IGroupManager _groupManager;
        private readonly IPlatformManager _platformManager;

        public ObservableCollection<GroupListCellViewModel> Groups { get; } = new ObservableCollection<GroupListCellViewModel>();

        public GroupListPageViewModel()
        {
            Description = "Groups";
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // A null group collection gives an empty list. The change event is subscribed only
            // after this initial fill.
            foreach (var group in _groupManager.Groups ?? Enumerable.Empty<LocalGroupAddress>())
            {
                Groups.Add(CreateCell(group));
            }
            _groupManager.AddressCollectionChanged += OnGroupCollectionChanged;
        }

        private GroupListCellViewModel CreateCell(LocalGroupAddress group)
        {
            return new GroupListCellViewModel(group, () => IsBusy = true, () => IsBusy = false);
        }

        private void OnGroupCollectionChanged(object sender, CollectionChangedArgs<LocalGroupAddress> e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // Removals are applied before additions. A change that removes and re-adds the
                // same Id therefore ends with a fresh cell instead of the add being skipped as a
                // duplicate.
                foreach (var removed in e.RemovedItems ?? Enumerable.Empty<LocalGroupAddress>())
                {
                    var cell = Groups.FirstOrDefault(g => g.Id == removed.Id);
                    if (cell != null)
                    {
                        Groups.Remove(cell);
                    }
                }
                foreach (var added in e.AddedItems ?? Enumerable.Empty<LocalGroupAddress>())
                {
                    // Ids already shown are skipped, so an add for a group loaded in the
                    // constructor does not create a second row.
                    if (Groups.All(g => g.Id != added.Id))
                    {
                        Groups.Add(CreateCell(added));
                    }
                }
            });
        }

        protected override void DoDispose()
        {
            _groupManager.AddressCollectionChanged -= OnGroupCollectionChanged;
            base.DoDispose();
        }
    }
}
