/*
 * Derives the button's colours from three inputs, NormalBackground, IsBorder and IsEnabled, and
 * recomputes them whenever any of the three changes. The first two trigger this through their
 * change callback, IsEnabled through OnPropertyChanged. UpdateStyle writes only the background,
 * border and text colours, so a colour set elsewhere is overwritten on the next change.
 * BorderRadius and NoPadding are copied straight onto CornerRadius and Padding when they are set.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// The app's button: NormalBackground while enabled, a grey while disabled; with IsBorder it is
    /// white with a border and text in NormalBackground.
    /// </summary>
    public class PrimaryButton : Button
    {
        private static readonly Color DisabledColor = Color.FromHex("#BABECE");

        public static readonly BindableProperty NormalBackgroundProperty = BindableProperty.Create(nameof(NormalBackground), typeof(Color), typeof(PrimaryButton), Color.Default, propertyChanged: OnStyleChanged);
        public static readonly BindableProperty PressedBackgroundProperty = BindableProperty.Create(nameof(PressedBackground), typeof(Color), typeof(PrimaryButton), Color.Default);
        public static readonly BindableProperty IsBorderProperty = BindableProperty.Create(nameof(IsBorder), typeof(bool), typeof(PrimaryButton), false, propertyChanged: OnStyleChanged);
        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(PrimaryButton), 0, propertyChanged: (b, o, n) => ((Button)b).CornerRadius = (int)n);
        /// <summary>
        /// Only a true value writes a zero padding. Setting it back to false makes no change to
        /// Padding.
        /// </summary>
        public static readonly BindableProperty NoPaddingProperty = BindableProperty.Create(nameof(NoPadding), typeof(bool), typeof(PrimaryButton), false, propertyChanged: (b, o, n) => { if ((bool)n) ((Button)b).Padding = new Thickness(0); });
        public static readonly BindableProperty FocusableProperty = BindableProperty.Create(nameof(Focusable), typeof(bool), typeof(PrimaryButton), true);

        public Color NormalBackground { get => (Color)GetValue(NormalBackgroundProperty); set => SetValue(NormalBackgroundProperty, value); }
        public Color PressedBackground { get => (Color)GetValue(PressedBackgroundProperty); set => SetValue(PressedBackgroundProperty, value); }
        public bool IsBorder { get => (bool)GetValue(IsBorderProperty); set => SetValue(IsBorderProperty, value); }
        public int BorderRadius { get => (int)GetValue(BorderRadiusProperty); set => SetValue(BorderRadiusProperty, value); }
        public bool NoPadding { get => (bool)GetValue(NoPaddingProperty); set => SetValue(NoPaddingProperty, value); }
        public bool Focusable { get => (bool)GetValue(FocusableProperty); set => SetValue(FocusableProperty, value); }

        /// <summary>
        /// The app's main colour (resource MainColor), or a blue while no colour set is loaded.
        /// </summary>
        public static Color GetColor()
        {
            // Falls back to the fixed blue when there is no running application, when the key is
            // missing, or when the resource is not a Color.
            if (Application.Current != null && Application.Current.Resources.TryGetValue("MainColor", out var color) && color is Color c)
                return c;
            return Color.FromHex("#7BC3FF");
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // IsEnabled has no change callback in this class, so this override is what restyles
            // the button when it is enabled or disabled.
            if (propertyName == IsEnabledProperty.PropertyName)
                UpdateStyle();
        }

        private static void OnStyleChanged(BindableObject bindable, object oldValue, object newValue) => (bindable as PrimaryButton)?.UpdateStyle();

        private void UpdateStyle()
        {
            var color = IsEnabled ? NormalBackground : DisabledColor;
            // In border mode the text takes the state colour too. For example, a disabled button
            // shows grey #BABECE text and a grey border on white.
            if (IsBorder)
            {
                BackgroundColor = Color.White;
                BorderColor = color;
                BorderWidth = 1;
                TextColor = color;
            }
            else
            {
                // Without a border only BackgroundColor changes. The border and text colours keep
                // whatever was set earlier, including values left over from border mode.
                BackgroundColor = color;
            }
        }
    }
}
