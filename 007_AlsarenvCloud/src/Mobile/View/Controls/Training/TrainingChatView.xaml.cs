/*
 * Code-behind for a chat list bound to a CourseMemberChatViewModel. It keeps a Syncfusion list
 * view scrolled to the newest message, loads older messages when the list header becomes visible,
 * and hides the emoticons popup when a message is sent or the text entry gains focus.
 * OnBindingContextChanged rewires the view model and entry handlers. OnLoaded does the first
 * scroll, finds the header and its load indicator, and sets _isScrolled. Header visibility changes
 * then drive LoadMoreOnTop. The shared _isScrolled flag stops loading before the first layout and
 * while the entry-focus scroll runs.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Collections.Specialized;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainingChatView {
        /// <summary>
        /// Taken once in the constructor; OnLoaded reads its first child as the list header.
        /// </summary>
        private readonly Syncfusion.ListView.XForms.VisualContainer _visualContainer;
        private bool _isScrolled;
        private Syncfusion.ListView.XForms.HeaderItem _headerItem;
        private Syncfusion.ListView.XForms.LoadMoreIndicator _indicator;

        private readonly IPlatformManager _platformManager;

        private CourseMemberChatViewModel _viewModel;

        public TrainingChatView() {
            InitializeComponent();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            _visualContainer = Syncfusion.ListView.XForms.Control.Helpers.SfListViewHelper.GetVisualContainer(ChatList);
        }

        private void OnMessageCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // The scroll goes through the main dispatcher so that layout is touched on the UI
            // thread; any scroll exception is logged and not rethrown.
            _platformManager.MainDispatcher.Invoke(() => {
                try {
                    ChatList.LayoutManager.ScrollToRowIndex(ChatList.DataSource.Items.Count - 1, true);
                } catch (Exception ex) {
                    Logger.WriteLineError($"Scroll to end error:{ex}");
                }
            });
        }

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();

            // Handlers are detached before being reattached so that repeated binding-context
            // changes don't stack duplicate subscriptions.
            SendOnlyTextMessageView.EntryFocused -= OnEntryFocused;
            if (ChatList != null)
                ChatList.DataSource.SourceCollectionChanged -= OnMessageCollectionChanged;

            if (BindingContext is CourseMemberChatViewModel viewModel) {
                if (_viewModel != null) {
                    _viewModel.MessageSendEvent -= OnMessageSend;
                }
                _viewModel = viewModel;
                _viewModel.MessageSendEvent += OnMessageSend;

                SendOnlyTextMessageView.EntryFocused += OnEntryFocused;

                if (ChatList != null) {
                    ChatList.DataSource.SourceCollectionChanged += OnMessageCollectionChanged;
                    // Only scrolls here once OnLoaded has run; before that, OnLoaded does the
                    // first scroll itself.
                    if (_isScrolled && ChatList.LayoutManager is Syncfusion.ListView.XForms.LinearLayout layout) {
                        layout.ScrollToRowIndex(ChatList.DataSource.Items.Count - 1,
                            Syncfusion.ListView.XForms.ScrollToPosition.End, true);
                    }
                }
            }
        }

        private void OnMessageSend(object sender, SendMessageState e) {
            // Only the Unknow state closes the popup; other send states leave it as it is.
            if (e == SendMessageState.Unknow) {
                EmoticonsPopup.IsVisible = false;
            }
        }

        private void OnLoaded(object sender, Syncfusion.ListView.XForms.ListViewLoadedEventArgs e) {
            if (!_isScrolled && ChatList.LayoutManager is Syncfusion.ListView.XForms.LinearLayout layout) {
                // Count - 1 > 0 requires at least two items, so a list with one message is not
                // scrolled.
                if (ChatList.DataSource.Items.Count - 1 > 0) {
                    layout.ScrollToRowIndex(ChatList.DataSource.Items.Count - 1,
                        Syncfusion.ListView.XForms.ScrollToPosition.End, true);
                }
            }

            // Expects the header to be the container's first child; if it is not, the cast gives
            // null and no load-more hookup happens.
            _headerItem = _visualContainer.Children[0] as Syncfusion.ListView.XForms.HeaderItem;
            if (_headerItem != null) {
                if (_headerItem.Children[0] is Grid grid) {
                    _indicator =
                        grid.Children[0] as
                            Syncfusion.ListView.XForms.LoadMoreIndicator;
                }

                _headerItem.PropertyChanged += OnHeaderItemPropertyChanged;
            }

            _isScrolled = true;
        }

        private void OnHeaderItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Loading starts only when the header becomes visible after the first layout and while
            // the view model is not already loading.
            if (e.PropertyName== "Visibility") {
                if (_headerItem.Visibility) {
                    if (_isScrolled && !_viewModel.IsLoading)
                        LoadMoreOnTop();
                }
            }
        }

        private async void LoadMoreOnTop() {
            try {
                if (ChatList.DataSource.DisplayItems.Count == 0) return;
                
                // Remembers the top item so the view can return to it after older messages are put
                // above it.
                object firstItem=ChatList.DataSource.DisplayItems[0];

                LoadingIndicatorVisibleChanged(true);

                // Updates are suspended while the refresh command runs. A fixed 500 ms wait stands
                // in for awaiting the command before the list is rebuilt.
                ChatList.DataSource.BeginInit();
                _viewModel.RefreshMessagesCommand.Execute(null);
                await Task.Delay(500);
                ChatList.DataSource.EndInit();

                int firstItemIndex = ChatList.DataSource.DisplayItems.IndexOf(firstItem);
                // A non-sticky header template takes up a row. If the old top item is now at index
                // 20, the list scrolls to row 21.
                var header = ChatList.HeaderTemplate != null && !ChatList.IsStickyHeader ? 1 : 0;
                int totalItems = firstItemIndex + header;

                ChatList.LayoutManager.ScrollToRowIndex(totalItems, true);
            } catch (Exception ex) {
                Logger.WriteLineError($"Load more error:{ex}");
            } finally {
                LoadingIndicatorVisibleChanged(false);
            }
        }

        private void LoadingIndicatorVisibleChanged(bool isVisible) {
            _indicator.IsRunning =
                _indicator.IsVisible = isVisible;
            // Visible gives an indicator height of 40 and a header size of 15; hidden gives 0 and
            // 1.
            _indicator.HeightRequest = isVisible ? 40 : 0;
            ChatList.HeaderSize = isVisible ? 15 : 1;
        }

        private async void OnEntryFocused(object sender, FocusEventArgs e) {
            if(e.IsFocused){
                EmoticonsPopup.IsVisible= false;
                // _isScrolled is cleared during the delayed scroll so that header visibility
                // changes caused by the keyboard and the scroll do not start a load.
                _isScrolled = false;
                await Task.Delay(500);
                ChatList.LayoutManager.ScrollToRowIndex(_viewModel.Messages.Count - 1, true);
                _isScrolled = true;
            }
        }

        public void Dispose() {
            // Detaches the entry and collection handlers attached in OnBindingContextChanged.
            if(SendOnlyTextMessageView!= null)
            SendOnlyTextMessageView.EntryFocused -= OnEntryFocused;
            if (ChatList != null)
                ChatList.DataSource.SourceCollectionChanged -= OnMessageCollectionChanged;
        }

        private void EmoticonsButtonClick(object sender, EventArgs e)
        {
            EmoticonsPopup.IsVisible = !EmoticonsPopup.IsVisible;
        }
    }
}
