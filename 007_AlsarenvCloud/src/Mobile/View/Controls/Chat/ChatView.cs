/*
 * A Xamarin.Forms chat control that wraps a Syncfusion list of messages and two message-entry
 * views, showing one or the other depending on OnlySendText. When its binding context becomes a
 * chat table view model, it subscribes to entry focus and to the list's source collection changes,
 * and scrolls to the last row when messages change or an entry gains focus. After the list first
 * loads, it finds the load-more indicator inside the list header and watches the header. When the
 * header becomes visible, it runs the view model's refresh command and scrolls back to the item
 * that was first before the refresh. The _isScrolled flag keeps these automatic scrolls from
 * triggering that load.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading.Tasks;
using Syncfusion.ListView.XForms;
using Syncfusion.ListView.XForms.Control.Helpers;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My;
using Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatView : ContentView
    {
        #region Fields

        public static readonly BindableProperty AvatarStateProperty =
            BindableProperty.Create(nameof(AvatarState), typeof(AvatarStateEnum), typeof(ChatView), AvatarStateEnum.Normal);

        /// <summary>
        /// The callback runs only when the value changes, so with the default false the two entry
        /// views keep the visibility they were declared with.
        /// </summary>
        public static readonly BindableProperty OnlySendTextProperty =
            BindableProperty.Create(nameof(OnlySendText), typeof(bool), typeof(ChatView), false,
                propertyChanged: OnSendTextPropertyChanged);

        private readonly Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager _platformManager;

        private readonly VisualContainer _visualContainer;

        /// <summary>
        /// False until OnLoaded finishes the first scroll, and again while OnEntryFocused scrolls;
        /// while false, a visible header does not load older messages.
        /// </summary>
        private bool _isScrolled;

        private HeaderItem _headerItem;

        private LoadMoreIndicator _indicator;

        private Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces.IChatTablePageViewModel _viewModel;

        #endregion

        #region Properties

        public AvatarStateEnum AvatarState
        {
            get => (AvatarStateEnum)GetValue(AvatarStateProperty);
            set => SetValue(AvatarStateProperty, value);
        }

        public bool OnlySendText
        {
            get => (bool)GetValue(OnlySendTextProperty);
            set => SetValue(OnlySendTextProperty, value);
        }

        #endregion

        #region Constructor

        public ChatView()
        {
            InitializeComponent();

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Taken once here; OnLoaded reads its first child to find the list header.
            _visualContainer = SfListViewHelper.GetVisualContainer(ChatList);
        }

        #endregion

        #region Event Handlers

        private void OnMessageCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Scrolling is posted to the main dispatcher; any exception is logged and swallowed
            // instead of reaching the code that changed the collection.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                try
                {
                    ChatList.LayoutManager.ScrollToRowIndex(ChatList.DataSource.Items.Count - 1,
                        true);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Scroll to end error:{ex}");
                }
            });
        }

        #endregion

        #region Overrides

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Handlers are detached before being attached again, so repeated context changes do
            // not stack them; if the new context is not a chat view model, they stay detached and
            // _viewModel keeps its previous value.
            SendMessageView.EntryFocused -= OnEntryFocused;
            SendOnlyTextMessageView.EntryFocused -= OnEntryFocused;

            if (ChatList != null)
                ChatList.DataSource.SourceCollectionChanged -= OnMessageCollectionChanged;

            if (!(BindingContext is IChatTablePageViewModel viewModel))
            {
                return;
            }

            _viewModel = viewModel;

            SendMessageView.EntryFocused += OnEntryFocused;
            SendOnlyTextMessageView.EntryFocused += OnEntryFocused;

            if (ChatList != null)
            {
                ChatList.DataSource.SourceCollectionChanged += OnMessageCollectionChanged;

                // Only after the first load has scrolled; before that, OnLoaded does the initial
                // scroll.
                if (_isScrolled && ChatList.LayoutManager is LinearLayout layout)
                {
                    layout.ScrollToRowIndex(ChatList.DataSource.Items.Count - 1, Syncfusion.ListView.XForms.ScrollToPosition.End, true);
                }
            }
        }

        #endregion

        #region Events

        private static void OnSendTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is ChatView control)
            {
                var isSendText = (bool)newvalue;

                if (isSendText)
                {
                    control.SendMessageView.IsVisible = false;
                    control.SendOnlyTextMessageView.IsVisible = true;
                }
                else
                {
                    control.SendMessageView.IsVisible = true;
                    control.SendOnlyTextMessageView.IsVisible = false;
                }
            }
        }

        private void OnLoaded(object sender, ListViewLoadedEventArgs e)
        {
            if (!_isScrolled && ChatList.LayoutManager is LinearLayout layout)
            {
                // Scrolls only when there are at least two items; with one item the list is left
                // as it is.
                if (ChatList.DataSource.Items.Count - 1 > 0)
                {
                    layout.ScrollToRowIndex(ChatList.DataSource.Items.Count - 1, Syncfusion.ListView.XForms.ScrollToPosition.End, true);
                }
            }

            // Expects the header to be the first child of the visual container; otherwise
            // _headerItem is null and loading from the top is never hooked up.
            _headerItem = _visualContainer.Children[0] as HeaderItem;

            if (_headerItem != null)
            {
                if (_headerItem.Children[0] is Grid headerGrid)
                {
                    _indicator = headerGrid.Children[0] as LoadMoreIndicator;
                }

                _headerItem.PropertyChanged += OnHeaderItemPropertyChanged;
            }

            // Set even when no scroll happened, which enables header-triggered loading from now
            // on.
            _isScrolled = true;
        }

        private void OnHeaderItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_headerItem.Visibility))
            {
                // Loads only when the header has become visible, the first scroll is done and the
                // view model is not already loading.
                if (_headerItem.Visibility && _isScrolled && !_viewModel.IsLoading)
                    LoadMoreOnTop();
            }
        }

        private async void LoadMoreOnTop()
        {
            try
            {
                if (ChatList.DataSource.DisplayItems.Count != 0)
                {
                    // Remembered so the list can return to it after older messages are inserted
                    // above it.
                    var firstItem = ChatList.DataSource.DisplayItems[0];
                    LoadingIndicatorVisibleChanged(true);
                    // The command is not awaited; updates are batched between BeginInit and
                    // EndInit for a fixed 500 ms.
                    ChatList.DataSource.BeginInit();
                    _viewModel.RefreshMessagesCommand.Execute(null);
                    await Task.Delay(500);
                    ChatList.DataSource.EndInit();
                    var firstItemIndex = ChatList.DataSource.DisplayItems.IndexOf(firstItem);
                    // The header takes a row unless there is no template or it is sticky; e.g. if
                    // 20 messages were inserted, the old first item is at index 20 and the scroll
                    // goes to row 21.
                    var header = ChatList.HeaderTemplate == null || ChatList.IsStickyHeader ? 0 : 1;
                    var totalItems = firstItemIndex + header;
                    ChatList.LayoutManager.ScrollToRowIndex(totalItems, true);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Load more error:{e}");
            }
            finally
            {
                // Runs even after an error, so the indicator is always hidden again.
                LoadingIndicatorVisibleChanged(false);
            }
        }

        private void LoadingIndicatorVisibleChanged(bool isVisible)
        {
            _indicator.IsRunning = isVisible;
            _indicator.IsVisible = isVisible;
            // Visible means a 40-unit indicator and a 15-unit header; hidden means height 0 and a
            // 1-unit header.
            _indicator.HeightRequest = isVisible ? 40 : 0;
            ChatList.HeaderSize = isVisible ? 15 : 1;
        }

        private async void OnEntryFocused(object sender, FocusEventArgs e)
        {
            if (e.IsFocused)
            {
                // Cleared during the delayed scroll so header visibility changes it causes do not
                // load older messages.
                _isScrolled = false;
                await Task.Delay(500);
                // Uses the view model's message count, not the data source's item count.
                ChatList.LayoutManager.ScrollToRowIndex(_viewModel.Messages.Count - 1, true);
                _isScrolled = true;
            }
        }

        #endregion

        /// <summary>
        /// Detaches the focus and collection handlers that OnBindingContextChanged attaches.
        /// </summary>
        public void Dispose()
        {
            if(SendMessageView != null)
                SendMessageView.EntryFocused -= OnEntryFocused;

            if (SendOnlyTextMessageView != null)
                SendOnlyTextMessageView.EntryFocused -= OnEntryFocused;

            if (ChatList != null)
                ChatList.DataSource.SourceCollectionChanged -= OnMessageCollectionChanged;
        }
    }
}
