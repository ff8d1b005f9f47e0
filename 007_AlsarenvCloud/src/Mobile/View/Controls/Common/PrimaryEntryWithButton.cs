/*
 * Lays out an entry in a star column and three alternative buttons stacked in the same auto
 * column, then shows at most one of them according to ButtonType. The entry's text binds two-way
 * to EntryText, and a loss of focus is passed on as EntryUnFocused. The normal and image buttons
 * share RunCommand, which calls Command with no parameter when CanExecute allows. The label button
 * only raises LabelClick. The buttons are created once and only their visibility changes, so
 * switching ButtonType keeps their bindings intact.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// Selects the right-hand button. None and Hide both leave all three buttons hidden, because
    /// UpdateButton tests only the last three values.
    /// </summary>
    public enum EntryButtonType
    {
        None,
        Hide,
        NormalButton,
        LabelButton,
        ImageButton
    }

    /// <summary>
    /// An entry with an optional button on its right: a text button (NormalButton) or an image
    /// (ImageButton) that run Command, or a link text (LabelButton) that raises LabelClick.
    /// </summary>
    public class PrimaryEntryWithButton : Grid
    {
        /// <summary>
        /// TwoWay is the default mode, so a page that binds EntryText without giving a mode still
        /// receives the typed text.
        /// </summary>
        public static readonly BindableProperty EntryTextProperty = BindableProperty.Create(nameof(EntryText), typeof(string), typeof(PrimaryEntryWithButton), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(PrimaryEntryWithButton), string.Empty);
        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(PrimaryEntryWithButton), false);
        public static readonly BindableProperty KeyBoardProperty = BindableProperty.Create(nameof(KeyBoard), typeof(Keyboard), typeof(PrimaryEntryWithButton), Keyboard.Default);
        /// <summary>
        /// int.MaxValue is the default passed to the entry's MaxLength, which sets no practical
        /// limit.
        /// </summary>
        public static readonly BindableProperty EntryMaxLengthProperty = BindableProperty.Create(nameof(EntryMaxLength), typeof(int), typeof(PrimaryEntryWithButton), int.MaxValue);
        /// <summary>
        /// UpdateButton returns early while _normalButton is still null. A change that arrives
        /// before the buttons are built is therefore skipped and picked up by the call at the end
        /// of the constructor.
        /// </summary>
        public static readonly BindableProperty ButtonTypeProperty = BindableProperty.Create(nameof(ButtonType), typeof(EntryButtonType), typeof(PrimaryEntryWithButton), EntryButtonType.None, propertyChanged: (b, o, n) => ((PrimaryEntryWithButton)b).UpdateButton());
        public static readonly BindableProperty NormalButtonTextProperty = BindableProperty.Create(nameof(NormalButtonText), typeof(string), typeof(PrimaryEntryWithButton), string.Empty);
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(PrimaryEntryWithButton), string.Empty);
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(PrimaryEntryWithButton));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PrimaryEntryWithButton));
        /// <summary>
        /// ButtonEnable and, below, IsBorder are bound only to the normal button. The label and
        /// image buttons ignore them.
        /// </summary>
        public static readonly BindableProperty ButtonEnableProperty = BindableProperty.Create(nameof(ButtonEnable), typeof(bool), typeof(PrimaryEntryWithButton), true);
        public static readonly BindableProperty IsBorderProperty = BindableProperty.Create(nameof(IsBorder), typeof(bool), typeof(PrimaryEntryWithButton), false);

        /// <summary>
        /// All three buttons live as long as the control. UpdateButton toggles only their
        /// IsVisible.
        /// </summary>
        private readonly PrimaryButton _normalButton;
        private readonly PrimaryButton _labelButton;
        private readonly ImageButton _imageButton;

        public event EventHandler EntryUnFocused;
        public event EventHandler LabelClick;

        public string EntryText { get => (string)GetValue(EntryTextProperty); set => SetValue(EntryTextProperty, value); }
        public string PlaceholderText { get => (string)GetValue(PlaceholderTextProperty); set => SetValue(PlaceholderTextProperty, value); }
        public bool IsPassword { get => (bool)GetValue(IsPasswordProperty); set => SetValue(IsPasswordProperty, value); }
        public Keyboard KeyBoard { get => (Keyboard)GetValue(KeyBoardProperty); set => SetValue(KeyBoardProperty, value); }
        public int EntryMaxLength { get => (int)GetValue(EntryMaxLengthProperty); set => SetValue(EntryMaxLengthProperty, value); }
        public EntryButtonType ButtonType { get => (EntryButtonType)GetValue(ButtonTypeProperty); set => SetValue(ButtonTypeProperty, value); }
        public string NormalButtonText { get => (string)GetValue(NormalButtonTextProperty); set => SetValue(NormalButtonTextProperty, value); }
        public string LabelText { get => (string)GetValue(LabelTextProperty); set => SetValue(LabelTextProperty, value); }
        public ImageSource Image { get => (ImageSource)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public bool ButtonEnable { get => (bool)GetValue(ButtonEnableProperty); set => SetValue(ButtonEnableProperty, value); }
        public bool IsBorder { get => (bool)GetValue(IsBorderProperty); set => SetValue(IsBorderProperty, value); }

        public PrimaryEntryWithButton()
        {
            ColumnSpacing = 5;
            // Column 0 stretches for the entry. Column 1 sizes itself to whichever button is
            // visible.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var entry = new PrimaryEntry { HasUnderLine = true };
            entry.SetBinding(Entry.TextProperty, new Binding(nameof(EntryText), BindingMode.TwoWay, source: this));
            entry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(PlaceholderText), source: this));
            entry.SetBinding(Entry.IsPasswordProperty, new Binding(nameof(IsPassword), source: this));
            entry.SetBinding(InputView.KeyboardProperty, new Binding(nameof(KeyBoard), source: this));
            entry.SetBinding(InputView.MaxLengthProperty, new Binding(nameof(EntryMaxLength), source: this));
            // The sender is replaced by this control, so handlers see the composite control, not
            // the inner entry.
            entry.Unfocused += (s, e) => EntryUnFocused?.Invoke(this, EventArgs.Empty);
            Children.Add(entry, 0, 0);

            // The normal button's colour is read from GetColor once, at construction. A later
            // change of the MainColor resource does not reach it.
            _normalButton = new PrimaryButton { FontSize = 14, WidthRequest = 110, NormalBackground = PrimaryButton.GetColor() };
            _normalButton.SetBinding(Button.TextProperty, new Binding(nameof(NormalButtonText), source: this));
            _normalButton.SetBinding(PrimaryButton.IsBorderProperty, new Binding(nameof(IsBorder), source: this));
            _normalButton.SetBinding(IsEnabledProperty, new Binding(nameof(ButtonEnable), source: this));
            _normalButton.Clicked += (s, e) => RunCommand();
            Children.Add(_normalButton, 1, 0);

            // A transparent background with blue text makes this button look like a link. The blue
            // is the same value PrimaryButton.GetColor falls back to.
            _labelButton = new PrimaryButton { FontSize = 14, TextColor = Color.FromHex("#7BC3FF"), NormalBackground = Color.Transparent };
            _labelButton.SetBinding(Button.TextProperty, new Binding(nameof(LabelText), source: this));
            _labelButton.Clicked += (s, e) => LabelClick?.Invoke(this, EventArgs.Empty);
            // Added to the same cell as the normal button. Only the visibility toggling in
            // UpdateButton keeps the two from overlapping.
            Children.Add(_labelButton, 1, 0);

            _imageButton = new ImageButton { ImageWidth = 24, ImageHeight = 24 };
            _imageButton.SetBinding(ImageButton.ImageProperty, new Binding(nameof(Image), source: this));
            // Uses the Click event, which ImageButton raises only while enabled, rather than the
            // ImageButton's own Command property.
            _imageButton.Click += (s, e) => RunCommand();
            Children.Add(_imageButton, 1, 0);
            // Applies the initial ButtonType, None by default, which hides all three buttons.
            UpdateButton();
        }

        private void RunCommand()
        {
            // A null Command, or a CanExecute result of false, makes the tap do nothing.
            if (Command?.CanExecute(null) == true)
                Command.Execute(null);
        }

        private void UpdateButton()
        {
            if (_normalButton == null)
                return;
            _normalButton.IsVisible = ButtonType == EntryButtonType.NormalButton;
            _labelButton.IsVisible = ButtonType == EntryButtonType.LabelButton;
            _imageButton.IsVisible = ButtonType == EntryButtonType.ImageButton;
        }
    }
}
