using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// The app's entry; PlaceholderText is its placeholder, HasUnderLine draws a line below it.
    /// </summary>
    public class PrimaryEntry : Entry
    {
        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(PrimaryEntry), string.Empty, propertyChanged: (b, o, n) => ((Entry)b).Placeholder = (string)n);
        public static readonly BindableProperty HasUnderLineProperty = BindableProperty.Create(nameof(HasUnderLine), typeof(bool), typeof(PrimaryEntry), false);

        public string PlaceholderText { get => (string)GetValue(PlaceholderTextProperty); set => SetValue(PlaceholderTextProperty, value); }
        public bool HasUnderLine { get => (bool)GetValue(HasUnderLineProperty); set => SetValue(HasUnderLineProperty, value); }
    }

    /// <summary>
    /// An entry drawn with a border of BorderColor.
    /// </summary>
    public class BorderEntry : Entry
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(BorderEntry), Color.LightGray);
        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(BorderEntry), string.Empty, propertyChanged: (b, o, n) => ((Entry)b).Placeholder = (string)n);

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public string PlaceholderText { get => (string)GetValue(PlaceholderTextProperty); set => SetValue(PlaceholderTextProperty, value); }
    }

    /// <summary>
    /// The app's editor with an optional border (Stroke, Thickness, CornerRadius).
    /// </summary>
    public class PrimaryEditor : Editor
    {
        public static readonly BindableProperty IsSoftInputAdjustPanProperty = BindableProperty.Create(nameof(IsSoftInputAdjustPan), typeof(bool), typeof(PrimaryEditor), false);
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(PrimaryEditor), Color.Transparent);
        public static readonly BindableProperty ThicknessProperty = BindableProperty.Create(nameof(Thickness), typeof(double), typeof(PrimaryEditor), 0d);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(PrimaryEditor), 0d);

        public bool IsSoftInputAdjustPan { get => (bool)GetValue(IsSoftInputAdjustPanProperty); set => SetValue(IsSoftInputAdjustPanProperty, value); }
        public Color Stroke { get => (Color)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public double Thickness { get => (double)GetValue(ThicknessProperty); set => SetValue(ThicknessProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    /// <summary>
    /// The app's search bar: its text and search command are those of its binding context's SearchViewModel (a
    /// PrimarySearchBarViewModel).
    /// </summary>
    public class PrimarySearchBar : SearchBar
    {
        public PrimarySearchBar()
        {
            SetBinding(TextProperty, new Binding("SearchViewModel.SearchBarText", BindingMode.TwoWay));
            SetBinding(SearchCommandProperty, new Binding("SearchViewModel.SearchCommand"));
        }
    }

    /// <summary>
    /// The app's stack layout: bound to a list of item view models, it shows one setting row for each.
    /// </summary>
    public class PrimaryStackLayout : StackLayout
    {
        private System.Collections.Specialized.INotifyCollectionChanged _items;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_items != null) _items.CollectionChanged -= OnItemsChanged;
            _items = BindingContext as System.Collections.Specialized.INotifyCollectionChanged;
            if (_items != null) _items.CollectionChanged += OnItemsChanged;
            OnItemsChanged(null, null);
        }

        private void OnItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Children.Clear();
            foreach (object item in BindingContext as System.Collections.IEnumerable ?? new object[0])
            {
                Children.Add(new Account.SettingDetailItenView { BindingContext = item });
            }
        }
    }

    /// <summary>
    /// The text of a list row (placed in a ViewCell), centred vertically with a margin.
    /// </summary>
    public class PrimaryTextCell : Label
    {
        public PrimaryTextCell()
        {
            VerticalTextAlignment = TextAlignment.Center;
            Margin = new Thickness(15, 0);
        }
    }

    /// <summary>
    /// The app's list view: no separators, rows sized to their content.
    /// </summary>
    public class PrimaryListView : ListView
    {
        public PrimaryListView() : this(ListViewCachingStrategy.RetainElement)
        {
        }

        public PrimaryListView(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
            SeparatorVisibility = SeparatorVisibility.None;
            HasUnevenRows = true;
        }
    }

    /// <summary>
    /// A slider with its own thumb and progress colours.
    /// </summary>
    public class ExtendSlider : Slider
    {
        public static readonly BindableProperty ProgressBarColorProperty = BindableProperty.Create(nameof(ProgressBarColor), typeof(Color), typeof(ExtendSlider), Color.Default, propertyChanged: (b, o, n) => ((Slider)b).MinimumTrackColor = (Color)n);

        public Color ProgressBarColor { get => (Color)GetValue(ProgressBarColorProperty); set => SetValue(ProgressBarColorProperty, value); }
    }

    /// <summary>
    /// An image shown in a circle with a border and fill colour; IsGray marks it as inactive.
    /// </summary>
    public class CircleImage : Image
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleImage), Color.White);
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(float), typeof(CircleImage), 0f);
        public static readonly BindableProperty FillColorProperty = BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(CircleImage), Color.Transparent);
        public static readonly BindableProperty IsGrayProperty = BindableProperty.Create(nameof(IsGray), typeof(bool), typeof(CircleImage), false, propertyChanged: (b, o, n) => ((Image)b).Opacity = (bool)n ? 0.5 : 1);

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public float BorderThickness { get => (float)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public Color FillColor { get => (Color)GetValue(FillColorProperty); set => SetValue(FillColorProperty, value); }
        public bool IsGray { get => (bool)GetValue(IsGrayProperty); set => SetValue(IsGrayProperty, value); }
    }
}
