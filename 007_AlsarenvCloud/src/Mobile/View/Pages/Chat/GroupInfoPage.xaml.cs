/*
 * Keeps a flex layout of group-member tiles in step with the bound view model's member collection.
 * When members are removed, their tiles are taken out. When members or buttons are added, tiles
 * are created at once with placeholder content. Each tile's icon is then queued on a sequence
 * executor, which sets the image later through the main dispatcher. Disappearing cancels that
 * queue, and Dispose detaches the collection handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupInfoPage : PrimaryContentPage
    {
        /// <summary>
        /// Tiles made for member view models, searched by StyleId when members leave; button tiles
        /// are never added to this list.
        /// </summary>
        private readonly List<GroupMemberView> _groupMemberViews;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Receives one work item per new tile, with AddMemberImage as the action, so image
        /// conversion happens apart from tile creation.
        /// </summary>
        private readonly SequenceExecutor<MemberImage> _sequenceExecutor = new SequenceExecutor<MemberImage>("MemberImageSequence");
        /// <summary>
        /// Default avatar bytes, loaded once and shown on every member tile until its own icon is
        /// applied.
        /// </summary>
        private readonly byte[] _defaultSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupInfoPage"/> class.
        /// </summary>
        public GroupInfoPage()
        {
            InitializeComponent();
            _defaultSource = LoadImageHelper.LoadDefaultUserAvatar();
            _groupMemberViews = new List<GroupMemberView>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Logger.WriteLineInfo($"GroupInfoPage InitializeComponent {DateTime.Now}");
        }

        /// <summary>
        /// Called whenever the runtime assigns a new value to the <see cref="P:Xamarin.Forms.BindableObject.BindingContext"></see> property.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Dispose removes this handler through the same view model property, so it stays
            // attached while the page is in use.
            if (BindingContext is GroupInfoPageViewModel viewModel)
                viewModel.GroupMemberListViewModel.GroupMembers.CollectionChanged += OnGroupMemberCollectionChanged;
        }

        private void OnGroupMemberCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (var removeGroupMember in e.OldItems.OfType<GroupMemberViewModel>())
                {
                    // Member tiles carry MemberId as their StyleId, which is the only link from a
                    // removed view model back to its tile.
                    var removedGroupMemberView = _groupMemberViews.FirstOrDefault(v => v.StyleId == removeGroupMember.MemberId);
                    if (removedGroupMemberView != null)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            // Snapshot of the children so removing inside the loop does not alter
                            // the collection being enumerated; every child with the matching
                            // StyleId is removed.
                            var children = FlexLayout.Children.ToArray();
                            foreach (var child in children)
                            {
                                if (child.StyleId == removedGroupMemberView.StyleId)
                                    FlexLayout.Children.Remove(child);
                            }
                        });
                    }
                }
            }

            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is GroupMemberButtonViewModel buttonViewModel)
                    {
                        // Button tiles get no StyleId, which keeps them out of removal matching
                        // and marks them as non-member tiles for the insertion check below.
                        var memberView = new GroupMemberView
                        {
                            Command = buttonViewModel.TappedCommand
                        };
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            FlexLayout.Children.Add(memberView);
                        });
                        _sequenceExecutor.Add(AddMemberImage, new MemberImage(memberView, buttonViewModel.Icon));
                    }

                    if (item is GroupMemberViewModel viewModel)
                    {
                        var memberView = new GroupMemberView
                        {
                            StyleId = viewModel.MemberId,
                            Image = ImageResourceHelper.GetImageSource(_defaultSource),
                            DisplayName = viewModel.DisplayName,
                            Command = viewModel.TappedCommand
                        };

                        _groupMemberViews.Add(memberView);
                        // If the second-to-last child has no StyleId, the new member goes just
                        // before it. For example, with [A, B, btn1, btn2], count is 4 and child 2
                        // is btn1, so inserting at 2 gives [A, B, new, btn1, btn2]. With fewer
                        // than two children, or a member there, the tile is appended.
                        var count = FlexLayout.Children.Count;
                        var inserted = false;
                        if (count >= 2)
                        {
                            var lastMemberView = FlexLayout.Children[count - 2];
                            if (string.IsNullOrEmpty(lastMemberView.StyleId))
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                    FlexLayout.Children.Insert(count - 2, memberView));
                                // The tile is already placed, so it is not appended again below.
                                inserted = true;
                            }
                        }

                        if (!inserted)
                            _platformManager.MainDispatcher.Invoke(() => FlexLayout.Children.Add(memberView));
                        // The icon is queued only after the tile is in the layout, so the later
                        // image update targets a tile already on screen.
                        _sequenceExecutor.Add(AddMemberImage, new MemberImage(memberView, viewModel.Icon));
                    }

                    // Blocks the handling thread for 25 ms after each new item, so a batch of n
                    // items takes at least n × 25 ms.
                    Thread.Sleep(25);
                }
            }
        }

        /// <summary>
        /// Converts the queued icon and sets it on the tile through the main dispatcher. Any
        /// failure is logged, not rethrown, and the method always returns true.
        /// </summary>
        private bool AddMemberImage(MemberImage memberImage)
        {
            try
            {
                var imageSource = ImageResourceHelper.GetImageSource(memberImage.Icon);
                _platformManager.MainDispatcher.Invoke(() => { memberImage.MemberView.Image = imageSource; });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Add group member image error {e}");
            }

            return true;
        }

        /// <summary>
        /// When overridden, allows application developers to customize behavior immediately prior to the <see cref="P:Xamarin.Forms.Page.Disappearing"></see> event being fired.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cancel runs on a thread-pool task, so OnDisappearing returns without waiting for it.
            Task.Run(() => { _sequenceExecutor.Cancel(); });
        }

        public override void Dispose()
        {
            // Detaches from the collection the handler was attached to, as long as the binding
            // context is still that view model.
            if (BindingContext is GroupInfoPageViewModel viewModel)
                viewModel.GroupMemberListViewModel.GroupMembers.CollectionChanged -= OnGroupMemberCollectionChanged;
            base.Dispose();
        }
    }
}
