// Stands in for Syncfusion.SfBadgeView.XForms (SfBadgeView, BadgeSetting): the content with a badge label over it,
// showing BadgeText, or a dot for BadgeIcon.Dot.
using Stubs.Packages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Syncfusion.XForms.BadgeView;assembly=Syncfusion.SfBadgeView.XForms", "Syncfusion.XForms.BadgeView")]

namespace Syncfusion.XForms.BadgeView
{
    [ContentProperty(nameof(Content))]
    public class SfBadgeView : Grid
    {
        private readonly Label _badge = new Label { FontSize = 10, TextColor = Color.White };

        public static readonly BindableProperty ContentProperty = Bindable.Create<SfBadgeView, View>(nameof(Content),
            changed: (b, o, n) => b.Show());
        public static readonly BindableProperty BadgeTextProperty = Bindable.Create<SfBadgeView, string>(nameof(BadgeText),
            changed: (b, o, n) => b.Show());
        public static readonly BindableProperty BadgeSettingsProperty = Bindable.Create<SfBadgeView, BadgeSetting>(nameof(BadgeSettings),
            changed: (b, o, n) => b.OnBadgeSettingsChanged((BadgeSetting)o, (BadgeSetting)n));

        public SfBadgeView()
        {
            Show();
        }

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public string BadgeText { get => (string)GetValue(BadgeTextProperty); set => SetValue(BadgeTextProperty, value); }
        public BadgeSetting BadgeSettings { get => (BadgeSetting)GetValue(BadgeSettingsProperty); set => SetValue(BadgeSettingsProperty, value); }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BadgeSettings != null)
                SetInheritedBindingContext(BadgeSettings, BindingContext);
        }

        private void OnBadgeSettingsChanged(BadgeSetting oldSettings, BadgeSetting newSettings)
        {
            if (oldSettings != null)
                oldSettings.PropertyChanged -= OnSettingChanged;
            if (newSettings != null)
            {
                newSettings.PropertyChanged += OnSettingChanged;
                SetInheritedBindingContext(newSettings, BindingContext);
            }
            Show();
        }

        private void OnSettingChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => Show();

        private void Show()
        {
            Children.Clear();
            if (Content != null)
                Children.Add(Content);
            var settings = BadgeSettings;
            _badge.Text = string.IsNullOrEmpty(BadgeText) && settings?.BadgeIcon == BadgeIcon.Dot ? "\u25CF" : BadgeText;
            _badge.IsVisible = !string.IsNullOrEmpty(_badge.Text);
            // BadgeType and BadgeAlignment are never read here, so the badge's color comes only
            // from BackgroundColor. In the real control, BadgeType picks a preset badge color.
            _badge.BackgroundColor = settings?.BackgroundColor ?? Color.Default;
            _badge.Padding = settings?.TextPadding ?? new Thickness(0);
            _badge.TranslationX = settings?.Offset.X ?? 0;
            _badge.TranslationY = settings?.Offset.Y ?? 0;
            var left = settings?.BadgePosition == BadgePosition.BottomLeft;
            _badge.HorizontalOptions = left ? LayoutOptions.Start : LayoutOptions.End;
            _badge.VerticalOptions = left ? LayoutOptions.End : LayoutOptions.Start;
            Children.Add(_badge);
        }
    }

    public class BadgeSetting : BindableObject
    {
        public static readonly BindableProperty BadgeTypeProperty = Bindable.Create<BadgeSetting, BadgeType>(nameof(BadgeType));
        public static readonly BindableProperty BadgeAlignmentProperty = Bindable.Create<BadgeSetting, BadgeAlignment>(nameof(BadgeAlignment), BadgeAlignment.Center);
        public static readonly BindableProperty BadgePositionProperty = Bindable.Create<BadgeSetting, BadgePosition>(nameof(BadgePosition));
        public static readonly BindableProperty BadgeIconProperty = Bindable.Create<BadgeSetting, BadgeIcon>(nameof(BadgeIcon));
        public static readonly BindableProperty BackgroundColorProperty = Bindable.Create<BadgeSetting, Color>(nameof(BackgroundColor), Color.Default);
        public static readonly BindableProperty OffsetProperty = Bindable.Create<BadgeSetting, Point>(nameof(Offset));
        public static readonly BindableProperty TextPaddingProperty = Bindable.Create<BadgeSetting, Thickness>(nameof(TextPadding));

        public BadgeType BadgeType { get => (BadgeType)GetValue(BadgeTypeProperty); set => SetValue(BadgeTypeProperty, value); }
        public BadgeAlignment BadgeAlignment { get => (BadgeAlignment)GetValue(BadgeAlignmentProperty); set => SetValue(BadgeAlignmentProperty, value); }
        public BadgePosition BadgePosition { get => (BadgePosition)GetValue(BadgePositionProperty); set => SetValue(BadgePositionProperty, value); }
        public BadgeIcon BadgeIcon { get => (BadgeIcon)GetValue(BadgeIconProperty); set => SetValue(BadgeIconProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public Point Offset { get => (Point)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
        public Thickness TextPadding { get => (Thickness)GetValue(TextPaddingProperty); set => SetValue(TextPaddingProperty, value); }
    }

    public enum BadgeType { None }

    public enum BadgeAlignment { Start, Center, End }

    public enum BadgePosition { TopRight, BottomLeft }

    public enum BadgeIcon { None, Dot }
}
