// Stands in for Syncfusion.SfListView.XForms (SfListView): a scrolling list that lays out one view per displayed
// item from ItemTemplate (a DataTemplateSelector too; a ViewCell gives its View), the item as BindingContext, with
// group headers, header, footer, a grid layout, selection, right swipe and load more. TapItem and SwipeItem do what a
// finger does on a row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Stubs.Packages;
using Syncfusion.DataSource;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Syncfusion.ListView.XForms;assembly=Syncfusion.SfListView.XForms", "Syncfusion.ListView.XForms")]

namespace Syncfusion.ListView.XForms
{
    public class SfListView : ContentView
    {
        private readonly ScrollView _scrollView;
        private object _swipedItem;
        private bool _loadedRaised;

        public static readonly BindableProperty ItemsSourceProperty = Bindable.Create<SfListView, IEnumerable>(nameof(ItemsSource), changed: (l, o, n) => l.DataSource.Source = (IEnumerable)n);
        public static readonly BindableProperty ItemTemplateProperty = Bindable.Create<SfListView, DataTemplate>(nameof(ItemTemplate), changed: Rebuild);
        public static readonly BindableProperty SelectedItemTemplateProperty = Bindable.Create<SfListView, DataTemplate>(nameof(SelectedItemTemplate), changed: Rebuild);
        public static readonly BindableProperty HeaderTemplateProperty = Bindable.Create<SfListView, DataTemplate>(nameof(HeaderTemplate), changed: Rebuild);
        public static readonly BindableProperty FooterTemplateProperty = Bindable.Create<SfListView, DataTemplate>(nameof(FooterTemplate), changed: Rebuild);
        public static readonly BindableProperty GroupHeaderTemplateProperty = Bindable.Create<SfListView, DataTemplate>(nameof(GroupHeaderTemplate), changed: Rebuild);
        public static readonly BindableProperty RightSwipeTemplateProperty = Bindable.Create<SfListView, DataTemplate>(nameof(RightSwipeTemplate));
        public static readonly BindableProperty LayoutManagerProperty = Bindable.Create<SfListView, LayoutBase>(nameof(LayoutManager), changed: Rebuild);
        public static readonly BindableProperty SelectedItemProperty = Bindable.Create<SfListView, object>(nameof(SelectedItem), mode: BindingMode.TwoWay, changed: (l, o, n) => l.OnSelectedItemChanged(n));
        public static readonly BindableProperty SelectionModeProperty = Bindable.Create<SfListView, SelectionMode>(nameof(SelectionMode), SelectionMode.Single);
        public static readonly BindableProperty SelectionGestureProperty = Bindable.Create<SfListView, SelectionGesture>(nameof(SelectionGesture), SelectionGesture.Tap);
        public static readonly BindableProperty SelectionBackgroundColorProperty = Bindable.Create<SfListView, Color>(nameof(SelectionBackgroundColor), Color.FromHex("#E4E4E4"), changed: Rebuild);
        public static readonly BindableProperty AutoFitModeProperty = Bindable.Create<SfListView, AutoFitMode>(nameof(AutoFitMode), AutoFitMode.None, changed: Rebuild);
        public static readonly BindableProperty ItemSizeProperty = Bindable.Create<SfListView, double>(nameof(ItemSize), 40d, changed: Rebuild);
        public static readonly BindableProperty ItemSpacingProperty = Bindable.Create<SfListView, Thickness>(nameof(ItemSpacing), changed: Rebuild);
        public static readonly BindableProperty HeaderSizeProperty = Bindable.Create<SfListView, double>(nameof(HeaderSize), 40d, changed: Rebuild);
        public static readonly BindableProperty GroupHeaderSizeProperty = Bindable.Create<SfListView, double>(nameof(GroupHeaderSize), 40d, changed: Rebuild);
        public static readonly BindableProperty OrientationProperty = Bindable.Create<SfListView, Orientation>(nameof(Orientation), changed: Rebuild);
        /// <summary>
        /// IsStickyHeader is only stored here, so the header always scrolls away with the rows;
        /// Syncfusion's list view keeps the header pinned at the top when it is true.
        /// </summary>
        public static readonly BindableProperty IsStickyHeaderProperty = Bindable.Create<SfListView, bool>(nameof(IsStickyHeader));
        /// <summary>
        /// IsScrollBarVisible is only stored here and never reaches the ScrollView, so its scroll
        /// bar stays at its default; Syncfusion's list view hides the scroll bar when this is
        /// false.
        /// </summary>
        public static readonly BindableProperty IsScrollBarVisibleProperty = Bindable.Create<SfListView, bool>(nameof(IsScrollBarVisible), true);
        public static readonly BindableProperty AllowSwipingProperty = Bindable.Create<SfListView, bool>(nameof(AllowSwiping));
        /// <summary>
        /// IsBusy is only stored here, and no busy indicator is ever shown, whereas Syncfusion's
        /// list view shows its load-more indicator while IsBusy is true.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty = Bindable.Create<SfListView, bool>(nameof(IsBusy));
        public static readonly BindableProperty LoadMoreCommandProperty = Bindable.Create<SfListView, ICommand>(nameof(LoadMoreCommand), changed: Rebuild);
        public static readonly BindableProperty LoadMoreOptionProperty = Bindable.Create<SfListView, LoadMoreOption>(nameof(LoadMoreOption), changed: Rebuild);
        public static readonly BindableProperty LoadMorePositionProperty = Bindable.Create<SfListView, LoadMorePosition>(nameof(LoadMorePosition), LoadMorePosition.Bottom, changed: Rebuild);

        public SfListView()
        {
            // Source collections may change off the UI thread; the rows are rebuilt on it.
            DataSource.Refreshed += (s, e) =>
            {
                if (Device.IsInvokeRequired) Device.BeginInvokeOnMainThread(Build);
                else Build();
            };
            _scrollView = new ScrollView { Content = VisualContainer };
            Content = _scrollView;
            LayoutManager = new LinearLayout();
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<ItemSelectionChangingEventArgs> SelectionChanging;
        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<SwipeStartedEventArgs> SwipeStarted;
        public event EventHandler<ListViewLoadedEventArgs> Loaded;

        public DataSource.DataSource DataSource { get; } = new DataSource.DataSource();
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();
        internal VisualContainer VisualContainer { get; } = new VisualContainer();

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate SelectedItemTemplate { get => (DataTemplate)GetValue(SelectedItemTemplateProperty); set => SetValue(SelectedItemTemplateProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public DataTemplate RightSwipeTemplate { get => (DataTemplate)GetValue(RightSwipeTemplateProperty); set => SetValue(RightSwipeTemplateProperty, value); }
        public LayoutBase LayoutManager { get => (LayoutBase)GetValue(LayoutManagerProperty); set => SetValue(LayoutManagerProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public SelectionGesture SelectionGesture { get => (SelectionGesture)GetValue(SelectionGestureProperty); set => SetValue(SelectionGestureProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public Thickness ItemSpacing { get => (Thickness)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public double HeaderSize { get => (double)GetValue(HeaderSizeProperty); set => SetValue(HeaderSizeProperty, value); }
        public double GroupHeaderSize { get => (double)GetValue(GroupHeaderSizeProperty); set => SetValue(GroupHeaderSizeProperty, value); }
        public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public bool IsStickyHeader { get => (bool)GetValue(IsStickyHeaderProperty); set => SetValue(IsStickyHeaderProperty, value); }
        public bool IsScrollBarVisible { get => (bool)GetValue(IsScrollBarVisibleProperty); set => SetValue(IsScrollBarVisibleProperty, value); }
        public bool AllowSwiping { get => (bool)GetValue(AllowSwipingProperty); set => SetValue(AllowSwipingProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public ICommand LoadMoreCommand { get => (ICommand)GetValue(LoadMoreCommandProperty); set => SetValue(LoadMoreCommandProperty, value); }
        public LoadMoreOption LoadMoreOption { get => (LoadMoreOption)GetValue(LoadMoreOptionProperty); set => SetValue(LoadMoreOptionProperty, value); }
        public LoadMorePosition LoadMorePosition { get => (LoadMorePosition)GetValue(LoadMorePositionProperty); set => SetValue(LoadMorePositionProperty, value); }

        /// <summary>
        /// A tap on the row of <paramref name="itemData"/>: raises ItemTapped, then selects or deselects the item as
        /// SelectionMode says (SelectionChanging may cancel), raising SelectionChanged.
        /// </summary>
        public void TapItem(object itemData)
        {
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(itemData));
            if (SelectionMode == SelectionMode.None)
                return;
            var selected = SelectedItems.Contains(itemData);
            var added = new List<object>();
            var removed = new List<object>();
            switch (SelectionMode)
            {
                case SelectionMode.Single:
                    if (selected) return;
                    added.Add(itemData);
                    removed.AddRange(SelectedItems);
                    break;
                case SelectionMode.SingleDeselect:
                    if (selected) removed.Add(itemData);
                    else { added.Add(itemData); removed.AddRange(SelectedItems); }
                    break;
                default:
                    (selected ? removed : added).Add(itemData);
                    break;
            }
            var changing = new ItemSelectionChangingEventArgs(added, removed);
            SelectionChanging?.Invoke(this, changing);
            if (changing.Cancel)
                return;
            ChangeSelection(added, removed);
        }

        /// <summary>A swipe on the row of <paramref name="itemData"/>: shows RightSwipeTemplate beside it.</summary>
        public void SwipeItem(object itemData)
        {
            if (!AllowSwiping || RightSwipeTemplate == null)
                return;
            var args = new SwipeStartedEventArgs(itemData);
            SwipeStarted?.Invoke(this, args);
            if (args.Cancel)
                return;
            ResetSwipe(false);
            _swipedItem = itemData;
            var row = FindRow(itemData);
            if (row != null)
                row.Children.Add(CreateView(RightSwipeTemplate, itemData), 1, 0);
        }

        /// <summary>
        /// The animated argument is ignored here, and the swipe view is removed at once;
        /// Syncfusion's list view can animate the row back into place.
        /// </summary>
        public void ResetSwipe(bool animated = true)
        {
            var row = FindRow(_swipedItem);
            _swipedItem = null;
            while (row != null && row.Children.Count > 1)
                row.Children.RemoveAt(1);
        }

        public void ScrollTo(double offset, bool disableAnimation = false)
        {
            _ = Orientation == Orientation.Horizontal
                ? _scrollView.ScrollToAsync(offset, 0, !disableAnimation)
                : _scrollView.ScrollToAsync(0, offset, !disableAnimation);
            SetHeaderVisibility(offset <= 0);
        }

        internal void ScrollToRow(int rowIndex, ScrollToPosition position, bool disableAnimation)
        {
            var rows = VisualContainer.Children;
            if (rowIndex < 0 || rowIndex >= rows.Count)
                return;
            var formsPosition = (Xamarin.Forms.ScrollToPosition)(int)position;
            _ = _scrollView.ScrollToAsync(rows[rowIndex], formsPosition, !disableAnimation);
            SetHeaderVisibility(rowIndex == 0 && position != ScrollToPosition.End);
            if (rowIndex == rows.Count - 1 && LoadMoreOption != LoadMoreOption.None)
                LoadMore();
        }

        /// <summary>Runs LoadMoreCommand (the list view as parameter), as reaching the end of the list does.</summary>
        public void LoadMore()
        {
            if (LoadMoreCommand?.CanExecute(this) == true)
                LoadMoreCommand.Execute(this);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent != null && !_loadedRaised)
            {
                _loadedRaised = true;
                Device.BeginInvokeOnMainThread(() => Loaded?.Invoke(this, new ListViewLoadedEventArgs()));
            }
        }

        private static void Rebuild(SfListView listView, object oldValue, object newValue)
        {
            if (oldValue is LayoutBase oldLayout) oldLayout.ListView = null;
            if (newValue is LayoutBase newLayout) newLayout.ListView = listView;
            listView.Build();
        }

        // A selection made by code raises no selection events.
        private void OnSelectedItemChanged(object item)
        {
            if (SelectionMode == SelectionMode.Multiple || (item == null ? SelectedItems.Count == 0 : SelectedItems.Contains(item)))
                return;
            ChangeSelection(item == null ? new List<object>() : new List<object> { item }, SelectedItems.ToList(), false);
        }

        private void ChangeSelection(List<object> added, List<object> removed, bool raise = true)
        {
            foreach (var item in removed) SelectedItems.Remove(item);
            foreach (var item in added) SelectedItems.Add(item);
            SelectedItem = SelectedItems.LastOrDefault();
            foreach (var item in added.Concat(removed))
                RebuildRow(item);
            if (raise)
                SelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(added, removed));
        }

        /// <summary>
        /// Every displayed item gets its own row each time the list is built, and no rows are
        /// reused; Syncfusion's list view creates rows only for the items in view and recycles them
        /// while scrolling.
        /// </summary>
        internal void Build()
        {
            if (_scrollView == null)
                return; // a property set while constructing
            _swipedItem = null;
            var grid = LayoutManager as GridLayout;
            var columns = grid == null ? 1 : Math.Max(1, grid.SpanCount);
            var horizontal = Orientation == Orientation.Horizontal;
            _scrollView.Orientation = horizontal ? ScrollOrientation.Horizontal : ScrollOrientation.Vertical;
            VisualContainer.Children.Clear();
            VisualContainer.ColumnDefinitions.Clear();
            for (var i = 0; i < columns; i++)
                VisualContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            int line = 0, column = 0;
            void Place(View view, bool wholeLine)
            {
                if (wholeLine && column > 0) { line++; column = 0; }
                if (horizontal) VisualContainer.Children.Add(view, line, 0);
                else VisualContainer.Children.Add(view, column, line);
                if (wholeLine) { Grid.SetColumnSpan(view, columns); line++; }
                else if (++column == columns) { line++; column = 0; }
            }
            if (LoadMoreCommand != null && LoadMoreOption != LoadMoreOption.None && LoadMorePosition == LoadMorePosition.Top)
                Place(LoadMoreButton(), true);
            if (HeaderTemplate != null)
                Place(new HeaderItem(this, HeaderTemplate) { HeightRequest = Size(HeaderSize) }, true);
            foreach (var item in DataSource.DisplayItems)
            {
                var isGroup = item is GroupResult;
                var row = new ListViewItem(this, item);
                if (horizontal) row.WidthRequest = Size(ItemSize);
                else row.HeightRequest = Size(isGroup ? GroupHeaderSize : ItemSize);
                row.Fill();
                Place(row, isGroup);
            }
            if (FooterTemplate != null)
                Place(new ListViewItem(this, FooterTemplate), true);
            if (LoadMoreCommand != null && LoadMoreOption != LoadMoreOption.None && LoadMorePosition == LoadMorePosition.Bottom)
                Place(LoadMoreButton(), true);
        }

        private double Size(double size) => AutoFitMode == AutoFitMode.None ? size : -1;

        private View LoadMoreButton()
        {
            var button = new Button { Text = "Load more" };
            button.Clicked += (s, e) => LoadMore();
            return button;
        }

        private ListViewItem FindRow(object item) => item == null ? null
            : VisualContainer.Children.OfType<ListViewItem>().FirstOrDefault(r => !(r is HeaderItem) && Equals(r.ItemData, item));

        private void RebuildRow(object item) => FindRow(item)?.Fill();

        internal View CreateView(DataTemplate template, object item, bool setContext = true)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, this);
            var content = template?.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            view = view ?? new Label { Text = item?.ToString() };
            if (setContext)
                view.BindingContext = item;
            return view;
        }

        internal void FillRow(ListViewItem row)
        {
            row.Children.Clear();
            if (row.ItemData is GroupResult group)
            {
                row.Children.Add(GroupHeaderTemplate == null ? new Label { Text = group.Key?.ToString() } : CreateView(GroupHeaderTemplate, group), 0, 0);
                return;
            }
            var selected = SelectedItems.Contains(row.ItemData);
            row.BackgroundColor = selected ? SelectionBackgroundColor : Color.Default;
            row.Padding = ItemSpacing;
            row.Children.Add(CreateView(selected && SelectedItemTemplate != null ? SelectedItemTemplate : ItemTemplate, row.ItemData), 0, 0);
        }

        private void SetHeaderVisibility(bool visible)
        {
            if (VisualContainer.Children.FirstOrDefault() is HeaderItem header)
                header.Visibility = visible;
        }
    }

    /// <summary>The grid that holds the list's rows: header first, then the displayed items, footer, load more.</summary>
    public class VisualContainer : Grid
    {
        internal VisualContainer()
        {
            RowSpacing = 0;
            ColumnSpacing = 0;
        }
    }

    /// <summary>One row of the list: an item (tap it to raise SfListView.ItemTapped) or a group header.</summary>
    public class ListViewItem : Grid
    {
        private readonly SfListView _listView;

        internal ListViewItem(SfListView listView, object itemData)
        {
            _listView = listView;
            ItemData = itemData;
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            if (!(itemData is GroupResult) && !(this is HeaderItem))
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => listView.TapItem(ItemData);
                GestureRecognizers.Add(tap);
            }
        }

        internal ListViewItem(SfListView listView, DataTemplate template) : this(listView, (object)null)
        {
            // The header and footer take the list's BindingContext through the visual tree.
            GestureRecognizers.Clear();
            Children.Add(listView.CreateView(template, null, false), 0, 0);
        }

        public object ItemData { get; }

        internal void Fill() => _listView.FillRow(this);
    }

    /// <summary>The header row; Visibility tells whether it is scrolled into view.</summary>
    public class HeaderItem : ListViewItem
    {
        private bool _visibility = true;

        internal HeaderItem(SfListView listView, DataTemplate template) : base(listView, template)
        {
        }

        public bool Visibility
        {
            get => _visibility;
            internal set
            {
                if (_visibility == value) return;
                _visibility = value;
                OnPropertyChanged(nameof(Visibility));
            }
        }
    }

    public class LoadMoreIndicator : ActivityIndicator
    {
    }

    public abstract class LayoutBase : BindableObject
    {
        internal SfListView ListView { get; set; }

        public void ScrollToRowIndex(int rowIndex, bool disableAnimation = false) =>
            ListView?.ScrollToRow(rowIndex, ScrollToPosition.Start, disableAnimation);

        public void ScrollToRowIndex(int rowIndex, ScrollToPosition position, bool disableAnimation = false) =>
            ListView?.ScrollToRow(rowIndex, position, disableAnimation);
    }

    public class LinearLayout : LayoutBase
    {
    }

    public class GridLayout : LayoutBase
    {
        public static readonly BindableProperty SpanCountProperty = Bindable.Create<GridLayout, int>(nameof(SpanCount), 2,
            changed: (g, o, n) => g.ListView?.Build());

        public int SpanCount { get => (int)GetValue(SpanCountProperty); set => SetValue(SpanCountProperty, value); }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        internal ItemTappedEventArgs(object itemData) => ItemData = itemData;

        public object ItemData { get; }
    }

    public class ItemSelectionChangingEventArgs : ItemSelectionChangedEventArgs
    {
        internal ItemSelectionChangingEventArgs(IList<object> added, IList<object> removed) : base(added, removed)
        {
        }

        public bool Cancel { get; set; }
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        internal ItemSelectionChangedEventArgs(IList<object> added, IList<object> removed)
        {
            AddedItems = added;
            RemovedItems = removed;
        }

        public IList<object> AddedItems { get; }
        public IList<object> RemovedItems { get; }
    }

    public class SwipeStartedEventArgs : EventArgs
    {
        internal SwipeStartedEventArgs(object itemData) => ItemData = itemData;

        public object ItemData { get; }
        public bool Cancel { get; set; }
    }

    public class ListViewLoadedEventArgs : EventArgs
    {
    }

    public enum SelectionMode { None, Single, SingleDeselect, Multiple }

    public enum SelectionGesture { Tap }

    public enum AutoFitMode { None, Height, DynamicHeight }

    public enum LoadMoreOption { None, AutoOnScroll }

    public enum LoadMorePosition { Top, Bottom }

    public enum Orientation { Vertical, Horizontal }

    // In the order of Xamarin.Forms.ScrollToPosition, which the list scrolls with.
    public enum ScrollToPosition { MakeVisible, Start, Center, End }
}

namespace Syncfusion.ListView.XForms.Control.Helpers
{
    public static class SfListViewHelper
    {
        public static VisualContainer GetVisualContainer(SfListView listView) => listView.VisualContainer;
    }
}
