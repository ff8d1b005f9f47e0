/*
 * Three buttons that show a selected or checked state through colour. Each bindable flag's
 * propertyChanged callback restyles its button. Each constructor applies the unselected look
 * itself, because that callback does not fire for the default false value. The main colour comes
 * from PrimaryButton.GetColor().
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// A bordered button whose border and text take the main colour while IsSelect is true.
    /// </summary>
    public class BorderButton : Button
    {
        public static readonly BindableProperty IsSelectProperty = BindableProperty.Create(nameof(IsSelect), typeof(bool), typeof(BorderButton), false, propertyChanged: (b, o, n) => ((BorderButton)b).UpdateState());

        public bool IsSelect { get => (bool)GetValue(IsSelectProperty); set => SetValue(IsSelectProperty, value); }

        public BorderButton()
        {
            BackgroundColor = Color.White;
            BorderWidth = 1;
            CornerRadius = 4;
            // Applies the gray, unselected look at construction.
            UpdateState();
        }

        private void UpdateState()
        {
            // Border and text change together: the main colour when selected, gray otherwise. The
            // white background never changes.
            var color = IsSelect ? PrimaryButton.GetColor() : Color.Gray;
            BorderColor = color;
            TextColor = color;
        }
    }

    /// <summary>
    /// A flat button with a square border that shows IsSelected with the main colour.
    /// </summary>
    public class RightAngleBorderButton : Button
    {
        /// <summary>
        /// Only the border reacts: the main colour when true, transparent when false.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(RightAngleBorderButton), false, propertyChanged: (b, o, n) => ((RightAngleBorderButton)b).BorderColor = (bool)n ? PrimaryButton.GetColor() : Color.Transparent);

        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }

        public RightAngleBorderButton()
        {
            CornerRadius = 0;
            BorderWidth = 1;
            // Matches the false default, so an unselected button shows no border.
            BorderColor = Color.Transparent;
        }
    }

    /// <summary>
    /// A toggle-looking button: filled with the main colour while IsChecked.
    /// </summary>
    public class CheckButton : Button
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckButton), false, propertyChanged: (b, o, n) => ((CheckButton)b).UpdateState());

        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        public CheckButton()
        {
            FontSize = 12;
            Padding = new Thickness(4, 0);
            CornerRadius = 12;
            BorderWidth = 1;
            UpdateState();
        }

        private void UpdateState()
        {
            var color = PrimaryButton.GetColor();
            BorderColor = color;
            // Checked gives a main-colour fill with white text; unchecked gives a white fill with
            // main-colour text. The border is always the main colour.
            BackgroundColor = IsChecked ? color : Color.White;
            TextColor = IsChecked ? Color.White : color;
        }
    }
}
