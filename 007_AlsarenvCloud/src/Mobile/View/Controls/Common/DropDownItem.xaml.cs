/*
 * Drives a tappable row made of a text label and an up/down arrow image, both defined in the XAML
 * part. Bindable properties push text, font size and colour onto ContentLabel and swap the arrow
 * image through static change callbacks. One tap recognizer is shared by the label, the image and
 * the grid. Each accepted tap flips IsUpArrow and then runs Command, or raises Click when no
 * command is set. InitializeComponent must run first, because the arrow loading and every callback
 * touch ContentLabel or ArrowImage.
 */
using System;
using System.Windows.Input;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DropDownItem : Grid
    {
        /// <summary>
        /// The callback ignores null or whitespace values, so the label keeps its last text:
        /// setting "" after "Name" leaves "Name" visible.
        /// </summary>
        public static readonly BindableProperty ContentTextProperty = BindableProperty.Create(nameof(ContentText), typeof(string),
            typeof(DropDownItem), string.Empty, BindingMode.TwoWay, propertyChanged: OnContentTextPropertyChanged);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand),
            typeof(DropDownItem), null, BindingMode.TwoWay);

        /// <summary>
        /// Change callbacks fire only when a value changes, so the 14 and Black defaults are never
        /// pushed to ContentLabel. The label keeps its XAML values until these properties are set.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double),
            typeof(DropDownItem), 14d, BindingMode.TwoWay, propertyChanged: FontSizePropertyChanged);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color),
            typeof(DropDownItem), Color.Black, BindingMode.TwoWay, propertyChanged: TextColorPropertyChanged);

        /// <summary>
        /// This defaults to false, so no callback runs at construction. ArrowImage shows its XAML
        /// source until the first toggle.
        /// </summary>
        public static readonly BindableProperty IsUpArrowProperty = BindableProperty.Create(nameof(IsUpArrow), typeof(bool),
            typeof(DropDownItem), false, BindingMode.TwoWay, propertyChanged: OnIsUpArrowChanged);

        /// <summary>
        /// Both arrow images are loaded once in the constructor and reused on every toggle.
        /// </summary>
        private readonly ImageSource _upArrowSource;
        private readonly ImageSource _downArrowSource;
		private readonly ClickHelper _clickHelper = new ClickHelper();

		public event EventHandler Click;

        public bool IsUpArrow
        {
            get => (bool)GetValue(IsUpArrowProperty);
            set => SetValue(IsUpArrowProperty, value);
        }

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

        public DropDownItem()
        {
            InitializeComponent();
            _upArrowSource = ImageResourceHelper.GetImageSource("UpArrow", false);
            _downArrowSource = ImageResourceHelper.GetImageSource("DownArrow", false);

            // One recognizer serves the label, the arrow and the grid, so a tap on any of them
            // reaches OnTapped.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            ContentLabel.GestureRecognizers.Add(tapGestureRecognizer);
            ArrowImage.GestureRecognizers.Add(tapGestureRecognizer);

            GestureRecognizers.Add(tapGestureRecognizer);
        }

        private static void OnContentTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is DropDownItem dropDownItem && newvalue is string contentText && !string.IsNullOrWhiteSpace(contentText))
            {
                dropDownItem.ContentLabel.Text = contentText;
            }
        }

        private static void FontSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is DropDownItem dropDownItem)
            {
                var fontSize = (double)newvalue;
                dropDownItem.ContentLabel.FontSize = fontSize;
            }
        }

        private static void TextColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is DropDownItem dropDownItem)
            {
                var textColor = (Color)newvalue;
                dropDownItem.ContentLabel.TextColor = textColor;
            }
        }

        private static void OnIsUpArrowChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is DropDownItem dropDownItem)
            {
                var isUpArrow = dropDownItem.IsUpArrow;
                dropDownItem.ArrowImage.Source = isUpArrow ? dropDownItem._upArrowSource : dropDownItem._downArrowSource;
            }
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // Disabled items, and taps that _clickHelper flags, change nothing.
            if (!IsEnabled) return;
			if (_clickHelper.IsDoubleClick()) return;

			// The arrow flips before the command or Click runs, so handlers read the new IsUpArrow
			// state.
			IsUpArrow = !IsUpArrow;

            if (Command != null)
            {
                // The command always receives null as its parameter, and Click is not raised while
                // a command is set.
                Command.Execute(null);
            }
            else
            {
                OnClick();
            }
        }

        /// <summary>
        /// Subclasses can override this to react to taps on an item that has no Command.
        /// </summary>
        protected virtual void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
