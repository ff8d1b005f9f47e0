/*
 * Builds a title bar grid with a back button, a centred title and a command slot, all bound to the
 * bar's own bindable properties. The command slot holds a text button and an image button in the
 * same cell, and UpdateMode shows at most one of them according to CommandMode. A command tap
 * raises Click and then runs Command. A back tap goes to OnBack, which uses the first handler that
 * is available.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// Chooses which command button the title bar shows; Hide shows neither.
    /// </summary>
    public enum CommandModeEnum
    {
        Text,
        Image,
        Hide
    }

    /// <summary>
    /// A page's title bar: a back button, the title and one command shown as text or as an image.
    /// Back raises BackButtonClick when handled, else runs BackCommand, else presses back on the page.
    /// </summary>
    public class CommonTitlebar : Grid
    {
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(CommonTitlebar), string.Empty);
        public static readonly BindableProperty CommandTextProperty = BindableProperty.Create(nameof(CommandText), typeof(string), typeof(CommonTitlebar), string.Empty);
        public static readonly BindableProperty CommandImageProperty = BindableProperty.Create(nameof(CommandImage), typeof(ImageSource), typeof(CommonTitlebar));
        /// <summary>
        /// Defaults to Hide; each change re-runs UpdateMode to switch the visible button.
        /// </summary>
        public static readonly BindableProperty CommandModeProperty = BindableProperty.Create(nameof(CommandMode), typeof(CommandModeEnum), typeof(CommonTitlebar), CommandModeEnum.Hide, propertyChanged: (b, o, n) => ((CommonTitlebar)b).UpdateMode());
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CommonTitlebar));
        public static readonly BindableProperty BackCommandProperty = BindableProperty.Create(nameof(BackCommand), typeof(ICommand), typeof(CommonTitlebar));
        /// <summary>
        /// Defaults to true. False hides the back button, but its column keeps its 60-unit width.
        /// </summary>
        public static readonly BindableProperty BackButtonVisibleProperty = BindableProperty.Create(nameof(BackButtonVisible), typeof(bool), typeof(CommonTitlebar), true);

        /// <summary>
        /// Both command buttons are kept so UpdateMode can toggle their visibility.
        /// </summary>
        private readonly Button _textCommand;
        private readonly ImageButton _imageCommand;

        public event EventHandler Click;
        public event EventHandler BackButtonClick;

        public string TitleText { get => (string)GetValue(TitleTextProperty); set => SetValue(TitleTextProperty, value); }
        public string CommandText { get => (string)GetValue(CommandTextProperty); set => SetValue(CommandTextProperty, value); }
        public ImageSource CommandImage { get => (ImageSource)GetValue(CommandImageProperty); set => SetValue(CommandImageProperty, value); }
        public CommandModeEnum CommandMode { get => (CommandModeEnum)GetValue(CommandModeProperty); set => SetValue(CommandModeProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public ICommand BackCommand { get => (ICommand)GetValue(BackCommandProperty); set => SetValue(BackCommandProperty, value); }
        public bool BackButtonVisible { get => (bool)GetValue(BackButtonVisibleProperty); set => SetValue(BackButtonVisibleProperty, value); }

        public CommonTitlebar()
        {
            HeightRequest = 48;
            ColumnSpacing = 0;
            // A dynamic resource, so the colour follows changes to the "Blue2" resource at run
            // time.
            SetDynamicResource(BackgroundColorProperty, "Blue2");
            ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // Auto sizing makes this column as wide as the visible command button, and it
            // collapses when both buttons are hidden.
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Auto) });

            // AutomationId gives UI tests a fixed name for the back button.
            var back = new ImageButton { Image = ImageResourceHelper.GetImageSource("Left"), ImageWidth = 24, ImageHeight = 24, AutomationId = "Back" };
            back.SetBinding(IsVisibleProperty, new Binding(nameof(BackButtonVisible), source: this));
            back.Click += OnBack;
            Children.Add(back, 0, 0);

            var title = new Label { TextColor = Color.White, FontSize = 18, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.TailTruncation };
            title.SetBinding(Label.TextProperty, new Binding(nameof(TitleText), source: this));
            Children.Add(title, 1, 0);

            _textCommand = new Button { BackgroundColor = Color.Transparent, TextColor = Color.White, FontSize = 16, BorderWidth = 0 };
            _textCommand.SetBinding(Button.TextProperty, new Binding(nameof(CommandText), source: this));
            _textCommand.Clicked += (s, e) => OnCommand();
            Children.Add(_textCommand, 2, 0);

            _imageCommand = new ImageButton { ImageWidth = 24, ImageHeight = 24, Margin = new Thickness(12, 0) };
            _imageCommand.SetBinding(ImageButton.ImageProperty, new Binding(nameof(CommandImage), source: this));
            _imageCommand.Click += (s, e) => OnCommand();
            // Placed in the same cell as the text button, so only their visibility tells them
            // apart.
            Children.Add(_imageCommand, 2, 0);
            // Applies the default Hide mode, since propertyChanged does not run for a default
            // value.
            UpdateMode();
        }

        private void UpdateMode()
        {
            // Returns when called before the constructor has created the buttons.
            if (_textCommand == null)
                return;
            _textCommand.IsVisible = CommandMode == CommandModeEnum.Text;
            _imageCommand.IsVisible = CommandMode == CommandModeEnum.Image;
        }

        private void OnCommand()
        {
            // Click is raised even when Command is null or cannot run.
            Click?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(null) == true)
                Command.Execute(null);
        }

        private void OnBack(object sender, EventArgs e)
        {
            // Any BackButtonClick subscriber takes over completely: BackCommand and the page's own
            // back handling are then skipped.
            if (BackButtonClick != null)
            {
                BackButtonClick.Invoke(this, EventArgs.Empty);
                return;
            }
            if (BackCommand != null)
            {
                // A BackCommand that cannot execute still stops the page fallback, so the back tap
                // does nothing.
                if (BackCommand.CanExecute(null))
                    BackCommand.Execute(null);
                return;
            }
            // Walks up the parents to the nearest Page. If the bar is not inside a page, the walk
            // ends at null and nothing happens.
            Element element = this;
            while (element != null && !(element is Page))
                element = element.Parent;
            (element as Page)?.SendBackButtonPressed();
        }
    }
}
