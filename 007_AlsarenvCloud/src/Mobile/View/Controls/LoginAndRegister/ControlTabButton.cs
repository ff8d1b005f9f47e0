/*
 * Makes a Frame act as one tab of a tab strip. A tap asks the grandparent ControlTabs to make this
 * button its SelectedTabButton. Setting LabelText builds a new Label as the frame's content, using
 * the TextColor current at that moment, so TextColor must be set before LabelText to affect the
 * label. ClickEvent raises Click on its own and is separate from the tap handling.
 */
using System;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.LoginAndRegister
{
    public class ControlTabButton : Frame
    {
        public event EventHandler Click;

        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(propertyName: "LabelText", returnType: typeof(string), declaringType: typeof(ControlTabButton), defaultValue: string.Empty, propertyChanged: OnLabelTextPropertyChanged);

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(propertyName: "TextColor", returnType: typeof(Color), declaringType: typeof(ControlTabButton));

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public static readonly BindableProperty CornerModeProperty =
            BindableProperty.Create(propertyName: "CornerMode", returnType: typeof(CornerEnum), declaringType: typeof(ControlTabButton), defaultValue: CornerEnum.FullCorner);

        public CornerEnum CornerMode
        {
            get { return (CornerEnum)GetValue(CornerModeProperty); }
            set { SetValue(CornerModeProperty, value); }
        }

        public static readonly BindableProperty ControlColorProperty =
            BindableProperty.Create(propertyName: "ControlColor", returnType: typeof(Color), declaringType: typeof(ControlTabButton), defaultValue: Color.White);

        public Color ControlColor
        {
            get { return (Color)GetValue(ControlColorProperty); }
            set { SetValue(ControlColorProperty, value); }
        }

        /// <summary>
        /// Raises Click with no arguments, and does nothing when there are no subscribers.
        /// </summary>
        public void ClickEvent()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Replaced by OnLabelTextPropertyChanged each time a non-blank LabelText arrives, and kept
        /// the same as Content.
        /// </summary>
        public Label TabLabel { get; set; }

        public ControlTabButton() : base()
        {
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnClick;
            GestureRecognizers.Add(tapGestureRecognizer);
            // Thickness order is left, top, right, bottom, so there is no bottom padding.
            Padding = new Thickness(5, 6, 5, 0);
            HasShadow = false;
            CornerRadius = 10;
        }

        private void OnClick(object sender, EventArgs e)
        {
            // ValidParentTabs throws rather than returning null when the grandparent is not a
            // ControlTabs.
            ControlTabs parentTabs = ValidParentTabs();
            if (parentTabs == null)
            {
                return;
            }
            parentTabs.SelectedTabButton = this;
        }

        private static void OnLabelTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is ControlTabButton tabButton)
            {
                string labelText = newvalue as string;
                // Null, empty or whitespace text leaves the previous label and content in place
                // instead of clearing them.
                if (!string.IsNullOrWhiteSpace(labelText))
                {
                    tabButton.TabLabel = new Label() { Text = labelText, TextColor = tabButton.TextColor, FontSize = 15 };
                    tabButton.Content = tabButton.TabLabel;
                }
            }
        }

        private ControlTabs ValidParentTabs()
        {
            var grandparent = Parent?.Parent;
            // Matches the exact type only, so a subclass of ControlTabs is rejected.
            if (grandparent != null && grandparent.GetType() == typeof(ControlTabs))
                return (ControlTabs)Parent.Parent;
            else
                throw new Exception("Grandparent of a BetterTabButton must be a BetterTabs");
        }
    }
}
