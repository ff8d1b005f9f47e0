/*
 * Auto-scrolls a Syncfusion SfListView to its last row when items are added beyond the end of its
 * source. Attaching subscribes to the list view's property changes; each new ItemsSource records
 * its last index and hooks its CollectionChanged, and an added item whose index is above that mark
 * triggers the scroll. IsScrollToEndAuto is read at attach time, so it must be set before the
 * behaviour attaches.
 */
#region

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

using Syncfusion.ListView.XForms;

using Alsaren.IUS.Common.Log;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class ScrollToEndBehavior : Behavior<SfListView>
    {
        private SfListView _listView;

        /// <summary>
        /// Null when the list view's layout manager is not a LinearLayout.
        /// </summary>
        private LinearLayout _listViewLayout;

        /// <summary>
        /// Highest item index known so far; only items added beyond it scroll the list.
        /// </summary>
        private int _lastIndex = 0;

        public bool IsScrollToEndAuto
        {
            get => (bool)this.GetValue(IsScrollToEndAutoProperty);
            set => this.SetValue(IsScrollToEndAutoProperty, value);
        }

        public static readonly BindableProperty IsScrollToEndAutoProperty =
            BindableProperty.CreateAttached(
                "IsScrollToEndAuto",
                typeof(bool),
                typeof(ScrollToEndBehavior),
                false);

        protected override void OnAttachedTo(SfListView bindable)
        {
            base.OnAttachedTo(bindable);
            // With the flag off nothing is wired up, and setting it to true later does not
            // subscribe.
            if (IsScrollToEndAuto == false) return;
            _listView = bindable;
            _listViewLayout = _listView.LayoutManager as LinearLayout;
            bindable.PropertyChanged += OnPropertyChanged;
        }

        protected override void OnDetachingFrom(SfListView bindable)
        {
            base.OnDetachingFrom(bindable);
            if (IsScrollToEndAuto == false) return;
            // Unhooks the current source as well as the list view; the early return above matches
            // the one in OnAttachedTo.
            if (_listView.ItemsSource is INotifyCollectionChanged oldElements)
            {
                oldElements.CollectionChanged -= OnCollectionChanged;
            }
            bindable.PropertyChanged -= OnPropertyChanged;
            _lastIndex = 0;
            _listView = null;
            _listViewLayout = null;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SfListView.ItemsSource))
            {
                // A new source resets the high-water mark to its last index, so items already present
                // do not cause a scroll.
                _lastIndex = _listView.ItemsSource is IList list ? list.Count - 1 : -1;
                
                if (_listView.ItemsSource is INotifyCollectionChanged elements)
                {
                    // Removing first keeps a source that is assigned again from getting the
                    // handler twice.
                    elements.CollectionChanged -= OnCollectionChanged;
                    elements.CollectionChanged += OnCollectionChanged;
                }
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Checked on every change as well, so turning the flag off stops scrolling without
            // detaching.
            if (IsScrollToEndAuto == false) return;
            if (e.NewItems != null && e.NewItems.Count > 0 && _listView != null)
            {
                if (_listView.ItemsSource is IList elements)
                {
                    foreach (var item in e.NewItems)
                    {
                        // Items inserted at or before _lastIndex, e.g. at index 0 of a 5-item list
                        // with _lastIndex 4, do not scroll; an append at index 5 scrolls and moves
                        // _lastIndex to 5.
                        var index = elements.IndexOf(item);
                        if (index > _lastIndex)
                        {
                            ScrollToEnd();
                            _lastIndex = index;
                            // Stops at the first qualifying item, so _lastIndex takes that item's
                            // index even when several were added.
                            return;
                        }
                    }
                }
            }
        }

        private void ScrollToEnd()
        {
            try
            {
                if (_listView.ItemsSource is IList elements && elements.Count > 0)
                {
                    // Errors from the layout are logged instead of propagated; a null
                    // _listViewLayout also ends up here.
                    _listViewLayout.ScrollToRowIndex(elements.Count - 1, Syncfusion.ListView.XForms.ScrollToPosition.End, true);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Scroll to end error:{e}");
            }
        }
    }
}
