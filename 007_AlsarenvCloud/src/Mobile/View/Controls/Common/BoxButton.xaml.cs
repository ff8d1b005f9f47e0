/*
 * Builds a tappable box with a text label whose look and behaviour are driven by bindable
 * properties. Each property's change callback copies the new value onto the named child elements
 * BorderFrame and BorderLabel. One tap recognizer, attached to the control and two of its
 * children, routes every tap through OnTapped. OnTapped runs the bound Command or, when none is
 * set, raises Click. IsSelected, BorderColor and ButtonEnable all write BorderFrame's background,
 * so whichever of them changed last decides the colour shown.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoxButton : ContentView
    {
        /// <summary>
        /// Registered under the name "IsSelected". Its callback only recolours BorderFrame,
        /// choosing between two fixed hex colours.
        /// </summary>
        public static readonly BindableProperty IsSelectProperty = BindableProperty.Create("IsSelected", typeof(bool), typeof(BoxButton), false, propertyChanged: IsSelectChangedPropertyChanged, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(BoxButton), Color.Default, propertyChanged: TextColorPropertyChanged, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// The default size is read once, when the type is first initialised, from the platform's
        /// default Label size.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(BoxButton), Device.GetNamedSize(NamedSize.Default, typeof(Label)), propertyChanged: FontSizePropertyChanged, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(BoxButton), string.Empty, propertyChanged: TextPropertyChanged, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// Command and CommandParameter have no change callbacks. OnTapped reads their current
        /// values at the moment of each tap.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(BoxButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(string), typeof(BoxButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty ButtonEnableProperty = BindableProperty.Create("ButtonEnable", typeof(bool), typeof(BoxButton), true, propertyChanged: ButtonEnablePropertyChanged, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// These fields hold the last border and text colour applied. The constructor seeds them,
        /// and the BorderColor and TextColor callbacks update them.
        /// </summary>
        private Color _borderColor;
        private Color _textColor;
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(BoxButton), Color.FromHex("#C4C4C4"), propertyChanged: BorderColorPropertyChanged, defaultBindingMode: BindingMode.TwoWay);

        #region event
        /// <summary>
        /// Raised by OnClick, which OnTapped calls only when ButtonEnable is true and Command is
        /// null.
        /// </summary>
        public event EventHandler Click;
        #endregion

        public bool IsSelect
        {
            get => (bool)GetValue(IsSelectProperty);
            set => SetValue(IsSelectProperty, value);
        }

        public string CommandParameter
        {
            get => (string)GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// The converter lets XAML set this from colour strings such as hex values.
        /// </summary>
        [TypeConverter(typeof(ColorTypeConverter))]
        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        /// <summary>
        /// FontSizeConverter lets XAML give a number or a named size for this property.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        [TypeConverter(typeof(ColorTypeConverter))]
        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public bool ButtonEnable
        {
            get => (bool)GetValue(ButtonEnableProperty);
            set => SetValue(ButtonEnableProperty, value);
        }

        public BoxButton()
        {
            InitializeComponent();

            // The same recognizer instance is added to the control, BorderLabel and BorderGrid, so
            // a tap on any of them reaches OnTapped.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            GestureRecognizers.Add(tapGestureRecognizer);
            BorderLabel.GestureRecognizers.Add(tapGestureRecognizer);
            BorderGrid.GestureRecognizers.Add(tapGestureRecognizer);
            // Bindable property callbacks run only when a value changes, so default values never
            // reach the children that way. These lines push the default colours onto the frame and
            // label directly.
            _textColor = Color.Default;
            _borderColor = Color.FromHex("#C4C4C4");
            BorderFrame.BackgroundColor = _borderColor;
            BorderLabel.TextColor = _textColor;
        }

        #region Methods

        /// <summary>
        /// Taps are ignored while ButtonEnable is false, and Execute runs only when CanExecute
        /// allows it. Click is raised only when no Command is set.
        /// </summary>
        private void OnTapped(object sender, EventArgs e)
        {
            if (!ButtonEnable)
                return;
            if (Command != null)
            {
                // If CanExecute returns false the tap does nothing at all. Click is not raised as
                // a fallback.
                if (Command.CanExecute(CommandParameter))
                    Command.Execute(CommandParameter);
            }
            else
                OnClick(); //若Command == null，调用原始的点击事件处理方法
        }
        #endregion     

        #region Property-OnChanged

        /// <summary>
        /// Ignores instances that are not a BoxButton. For true it applies one fixed colour; for
        /// false it applies the same hex value as BorderColor's default.
        /// </summary>
        static void IsSelectChangedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as BoxButton;

            if (control != null)
            {
                // Turns the new value into a bool through its string form. If parsing fails, the
                // callback returns and leaves the frame unchanged.
                if (!bool.TryParse(newvalue.ToString(), out bool value)) return;

                if (value)
                    control.BorderFrame.BackgroundColor = Color.FromHex("#7BC3FE");
                else
                    control.BorderFrame.BackgroundColor = Color.FromHex("#C4C4C4");
            }
        }

        static void TextColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as BoxButton;

            if (control != null)
            {
                // The property type is Color, so the unboxing cast matches what the property
                // stores.
                var textColor = (Color)newvalue;
                control.BorderLabel.TextColor = textColor;
                control._textColor = textColor;
            }
        }

        static void FontSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as BoxButton;

            if (control != null)
            {
                var value = (double)newvalue;
                // Only the label's font size changes; the frame and grid keep their size settings.
                control.BorderLabel.FontSize = value;
            }
        }

        /// <summary>
        /// Marked virtual so a subclass can change what happens on a plain click. It uses the
        /// null-conditional call, so having no subscribers is fine.
        /// </summary>
        protected virtual void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as BoxButton;

            if (control != null)
            {
                var text = (string)newvalue;
                // The label shows whatever string was set, including null or the empty default.
                control.BorderLabel.Text = text;
            }
        }

        static void BorderColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as BoxButton;

            if (control != null)
            {
                var borderColor = (Color)newvalue;
                // The border colour is drawn as the frame's background. Changing IsSelected or
                // ButtonEnable later overwrites it.
                control.BorderFrame.BackgroundColor = borderColor;
                control._borderColor = borderColor;
            }
        }

        static void ButtonEnablePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as BoxButton;

            // This handler only changes colours. OnTapped ignores taps while ButtonEnable is
            // false.
            if (control != null)
            {
                var value = (bool)newvalue;
                if (value)
                {
                    control.BorderFrame.BackgroundColor = Color.FromHex("#7BC3FF");
                    // The colour is set through the TextColor property rather than on the label
                    // directly. That runs TextColorPropertyChanged, which updates BorderLabel and
                    // _textColor, and a two-way binding on TextColor receives the new colour too.
                    control.TextColor = Color.FromHex("#7BC3FF");
                }
                else
                {
                    control.BorderFrame.BackgroundColor = Color.FromHex("#BABECE");
                    // The disabled colour is applied in the same way, to both the frame background
                    // and, through TextColor, the label.
                    control.TextColor = Color.FromHex("#BABECE");
                }
            }
        }

        #endregion
    }
}
