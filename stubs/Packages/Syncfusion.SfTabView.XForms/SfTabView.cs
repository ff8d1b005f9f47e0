// Stands in for Syncfusion.SfTabView.XForms (SfTabView, SfTabItem): a header strip with one cell per item (a button
// with the Title, or the item's HeaderContent) and a body that shows the selected item's content only; all items stay
// in the body, the others invisible, so each inherits the tab view's BindingContext.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Stubs.Packages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Syncfusion.XForms.TabView;assembly=Syncfusion.SfTabView.XForms", "Syncfusion.XForms.TabView")]

namespace Syncfusion.XForms.TabView
{
    [ContentProperty(nameof(Items))]
    public class SfTabView : ContentView
    {
        private readonly Grid _body = new Grid();
        private readonly StackLayout _header = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
        private readonly Grid _frame = new Grid { RowSpacing = 0 };

        public static readonly BindableProperty SelectedIndexProperty = Bindable.Create<SfTabView, int>(nameof(SelectedIndex), 0, BindingMode.TwoWay,
            (t, o, n) => t.OnSelectedIndexChanged());
        /// <summary>
        /// VisibleHeaderCount is only stored here, so all headers share the header strip at once;
        /// Syncfusion's tab view shows that many headers and scrolls the rest.
        /// </summary>
        public static readonly BindableProperty VisibleHeaderCountProperty = Bindable.Create<SfTabView, int>(nameof(VisibleHeaderCount), -1);
        /// <summary>
        /// DisplayMode is only stored here, and a header button always gets both Title and
        /// ImageSource, whereas Syncfusion's tab view picks text, image or both by this mode.
        /// </summary>
        public static readonly BindableProperty DisplayModeProperty = Bindable.Create<SfTabView, TabDisplayMode>(nameof(DisplayMode));
        /// <summary>
        /// EnableSwiping is only stored here, and swiping the body never changes the tab; in
        /// Syncfusion's tab view, a swipe selects the next or previous item when this is true.
        /// </summary>
        public static readonly BindableProperty EnableSwipingProperty = Bindable.Create<SfTabView, bool>(nameof(EnableSwiping), true);
        public static readonly BindableProperty TabHeaderPositionProperty = Bindable.Create<SfTabView, TabHeaderPosition>(nameof(TabHeaderPosition),
            changed: (t, o, n) => t.Arrange());
        public static readonly BindableProperty TabHeaderBackgroundColorProperty = Bindable.Create<SfTabView, Color>(nameof(TabHeaderBackgroundColor),
            Color.Default, changed: (t, o, n) => t._header.BackgroundColor = (Color)n);
        public static readonly BindableProperty TabHeightProperty = Bindable.Create<SfTabView, double>(nameof(TabHeight), 48d,
            changed: (t, o, n) => t.Arrange());
        /// <summary>
        /// SelectionIndicatorSettings is only stored here, so no indicator is drawn under or over
        /// the selected header, unlike Syncfusion's tab view, which draws one with this color,
        /// position and thickness.
        /// </summary>
        public static readonly BindableProperty SelectionIndicatorSettingsProperty = Bindable.Create<SfTabView, SelectionIndicatorSettings>(
            nameof(SelectionIndicatorSettings));

        public SfTabView()
        {
            _frame.Children.Add(_body);
            _frame.Children.Add(_header);
            Content = _frame;
            Items.CollectionChanged += (s, e) => Build();
            Arrange();
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public TabItemCollection Items { get; } = new TabItemCollection();

        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public int VisibleHeaderCount { get => (int)GetValue(VisibleHeaderCountProperty); set => SetValue(VisibleHeaderCountProperty, value); }
        public TabDisplayMode DisplayMode { get => (TabDisplayMode)GetValue(DisplayModeProperty); set => SetValue(DisplayModeProperty, value); }
        public bool EnableSwiping { get => (bool)GetValue(EnableSwipingProperty); set => SetValue(EnableSwipingProperty, value); }
        public TabHeaderPosition TabHeaderPosition { get => (TabHeaderPosition)GetValue(TabHeaderPositionProperty); set => SetValue(TabHeaderPositionProperty, value); }
        public Color TabHeaderBackgroundColor { get => (Color)GetValue(TabHeaderBackgroundColorProperty); set => SetValue(TabHeaderBackgroundColorProperty, value); }
        public double TabHeight { get => (double)GetValue(TabHeightProperty); set => SetValue(TabHeightProperty, value); }
        public SelectionIndicatorSettings SelectionIndicatorSettings
        {
            get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty);
            set => SetValue(SelectionIndicatorSettingsProperty, value);
        }

        /// <summary>The selected item, whose content the body shows.</summary>
        public SfTabItem SelectedItem => SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null;

        /// <summary>A tap on the header of item <paramref name="index"/>; tapping the selected one raises SelectionChanged again.</summary>
        public void TapHeader(int index)
        {
            if (index == SelectedIndex)
                RaiseSelectionChanged();
            else
                SelectedIndex = index;
        }

        private void OnSelectedIndexChanged()
        {
            ShowSelected();
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            var item = SelectedItem;
            if (item != null)
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(SelectedIndex, item.Title));
        }

        private void Arrange()
        {
            _frame.RowDefinitions.Clear();
            var bottom = TabHeaderPosition == TabHeaderPosition.Bottom;
            _frame.RowDefinitions.Add(new RowDefinition { Height = bottom ? GridLength.Star : new GridLength(TabHeight) });
            _frame.RowDefinitions.Add(new RowDefinition { Height = bottom ? new GridLength(TabHeight) : GridLength.Star });
            Grid.SetRow(_body, bottom ? 0 : 1);
            Grid.SetRow(_header, bottom ? 1 : 0);
        }

        internal void Build()
        {
            _body.Children.Clear();
            _header.Children.Clear();
            for (var i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                item.TabView = this;
                _body.Children.Add(item);
                _header.Children.Add(HeaderCell(item, i));
            }
            ShowSelected();
        }

        internal void RebuildHeader(SfTabItem item)
        {
            var index = Items.IndexOf(item);
            if (index < 0 || index >= _header.Children.Count)
                return;
            _header.Children.RemoveAt(index);
            _header.Children.Insert(index, HeaderCell(item, index));
        }

        private View HeaderCell(SfTabItem item, int index)
        {
            View cell;
            if (item.HeaderContent != null)
            {
                cell = new ContentView { Content = item.HeaderContent };
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => TapHeader(Items.IndexOf(item));
                cell.GestureRecognizers.Add(tap);
            }
            else
            {
                var button = new Button { Text = item.Title, TextColor = item.TitleFontColor, ImageSource = item.ImageSource, BackgroundColor = Color.Transparent };
                if (item.TitleFontSize > 0) button.FontSize = item.TitleFontSize;
                button.Clicked += (s, e) => TapHeader(Items.IndexOf(item));
                cell = button;
            }
            cell.HorizontalOptions = LayoutOptions.FillAndExpand;
            return cell;
        }

        private void ShowSelected()
        {
            for (var i = 0; i < Items.Count; i++)
                Items[i].IsVisible = i == SelectedIndex;
        }
    }

    public class TabItemCollection : ObservableCollection<SfTabItem>
    {
    }

    /// <summary>One tab: its header (Title, icon, or HeaderContent) and the content shown when it is selected.</summary>
    public class SfTabItem : ContentView
    {
        public static readonly BindableProperty TitleProperty = Header<string>(nameof(Title));
        public static readonly BindableProperty TitleFontSizeProperty = Header<double>(nameof(TitleFontSize), -1d);
        public static readonly BindableProperty TitleFontColorProperty = Header<Color>(nameof(TitleFontColor), Color.Default);
        /// <summary>
        /// IconFont and FontIconFontColor are only stored here, and HeaderCell never shows a font
        /// icon; they still rebuild the header cell when they change.
        /// </summary>
        public static readonly BindableProperty IconFontProperty = Header<string>(nameof(IconFont));
        public static readonly BindableProperty FontIconFontColorProperty = Header<Color>(nameof(FontIconFontColor), Color.Default);
        public static readonly BindableProperty ImageSourceProperty = Header<ImageSource>(nameof(ImageSource));
        public static readonly BindableProperty HeaderContentProperty = Header<View>(nameof(HeaderContent));

        private static BindableProperty Header<T>(string name, T defaultValue = default) =>
            Bindable.Create<SfTabItem, T>(name, defaultValue, changed: (item, o, n) => item.TabView?.RebuildHeader(item));

        internal SfTabView TabView { get; set; }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double TitleFontSize { get => (double)GetValue(TitleFontSizeProperty); set => SetValue(TitleFontSizeProperty, value); }
        public Color TitleFontColor { get => (Color)GetValue(TitleFontColorProperty); set => SetValue(TitleFontColorProperty, value); }
        public string IconFont { get => (string)GetValue(IconFontProperty); set => SetValue(IconFontProperty, value); }
        public Color FontIconFontColor { get => (Color)GetValue(FontIconFontColorProperty); set => SetValue(FontIconFontColorProperty, value); }
        public ImageSource ImageSource { get => (ImageSource)GetValue(ImageSourceProperty); set => SetValue(ImageSourceProperty, value); }
        public View HeaderContent { get => (View)GetValue(HeaderContentProperty); set => SetValue(HeaderContentProperty, value); }
    }

    public class SelectionIndicatorSettings : BindableObject
    {
        public static readonly BindableProperty ColorProperty = Bindable.Create<SelectionIndicatorSettings, Color>(nameof(Color), Color.Default);
        public static readonly BindableProperty PositionProperty = Bindable.Create<SelectionIndicatorSettings, SelectionIndicatorPosition>(nameof(Position));
        public static readonly BindableProperty StrokeThicknessProperty = Bindable.Create<SelectionIndicatorSettings, double>(nameof(StrokeThickness), 2d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public SelectionIndicatorPosition Position { get => (SelectionIndicatorPosition)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        internal SelectionChangedEventArgs(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; }

        /// <summary>The Title of the selected item.</summary>
        public string Name { get; }
    }

    public enum TabDisplayMode { Default, ImageWithText }

    public enum TabHeaderPosition { Top, Bottom }

    public enum SelectionIndicatorPosition { Bottom, Top }
}

// Imported by the code, which uses nothing from it.
namespace Syncfusion.SfTab.XForms
{
    public static class SfTabNamespace
    {
    }
}
