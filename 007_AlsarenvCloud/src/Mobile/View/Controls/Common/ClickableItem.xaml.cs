/*
 * A Grid-based control whose inner label Lbl shows ContentText, FontSize and TextColor, copied
 * over by bindable-property change callbacks. One tap recognizer is shared by the label and the
 * grid, so a tap on either one runs OnTapped. A tap is ignored while the control is disabled or
 * when ClickHelper reports a double click. Otherwise the bound Command runs if one is set, and
 * Click is raised only when no Command is set.
 */
using System;
using System.Windows.Input;

using Alsaren.vCloud.Mobile.Utilities;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClickableItem : Grid
    {
        /// <summary>
        /// Defaults to an empty string and binds two-way by default. Changes reach the label only
        /// through OnContentTextPropertyChanged.
        /// </summary>
        public static readonly BindableProperty ContentTextProperty = BindableProperty.Create("ContentText", typeof(string), typeof(ClickableItem), string.Empty,
                    BindingMode.TwoWay, propertyChanged: OnContentTextPropertyChanged);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(ClickableItem), null,
            BindingMode.TwoWay);

        /// <summary>
        /// Defaults to 14.0. The FontSizeConverter on the FontSize property lets XAML give a named
        /// size as well as a number.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(ClickableItem), 14.0,
            BindingMode.TwoWay, propertyChanged: FontSizePropertyChanged);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(ClickableItem), Color.Black,
            BindingMode.TwoWay, propertyChanged: TextColorPropertyChanged);

        public string ContentText
        {
            get => (string)GetValue(ContentTextProperty);
            set => SetValue(ContentTextProperty, value);
        }
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
        public event EventHandler Click;
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }
        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        /// <summary>
        /// This instance's ClickHelper, asked on every tap that passes the enabled check.
        /// </summary>
        private readonly ClickHelper _clickHelper = new ClickHelper();

        public ClickableItem()
        {
            InitializeComponent();

            // The same recognizer instance is added to the label and to the grid, so both surfaces
            // route to OnTapped.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;

            Lbl.GestureRecognizers.Add(tapGestureRecognizer);
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // The enabled check runs first, so taps on a disabled control never reach ClickHelper.
            if (!IsEnabled)
                return;

            if (_clickHelper.IsDoubleClick())
                return;

            // Command takes priority. While a Command is bound, Click subscribers are not
            // notified.
            if (Command != null)
            {
                // The command always receives null as its parameter.
                Command.Execute(null);
            }
            else
            {
                OnClick();
            }
        }

        /// <summary>
        /// An override that skips the base call stops Click from being raised.
        /// </summary>
        protected virtual void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        private static void OnContentTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is ClickableItem item)
            {
                var value = newvalue as string;
                // Null, empty or whitespace-only values are not copied, so the label keeps its
                // previous text. For example, setting ContentText from "Save" to "" leaves Lbl
                // showing "Save".
                if (!string.IsNullOrWhiteSpace(value))
                {
                    item.Lbl.Text = value;
                }
            }
        }
        private static void FontSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is ClickableItem item)
            {
                // The unboxing cast holds because the property is declared as double.
                var value = (double)newvalue;
                item.Lbl.FontSize = value;
            }
        }
        private static void TextColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is ClickableItem item)
            {
                var value = (Color)newvalue;
                item.Lbl.TextColor = value;
            }
        }
    }
}
