/*
 * Shows a received voice message as a speaker icon, its length and an unplayed dot, and plays the
 * audio when its view model asks. OnBindingContextChanged keeps the Play subscription on the
 * current OtherAudioMessageViewModel. OnPlay hands the path it receives to the platform's audio
 * player. The display binds to the view's own bindable properties, which callers fill from
 * outside.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other
{
    /// <summary>
    /// A voice message from another user: a speaker mark with the length in seconds and a dot
    /// while it is not yet played; the view model's Play plays the file on the device.
    /// </summary>
    public class OtherAudioMessageView : OtherMessageView
    {
        public static readonly BindableProperty DurationInSecondsProperty = BindableProperty.Create(nameof(DurationInSeconds), typeof(int), typeof(OtherAudioMessageView), 0);
        public static readonly BindableProperty AudioPathProperty = BindableProperty.Create(nameof(AudioPath), typeof(string), typeof(OtherAudioMessageView), string.Empty);
        public static readonly BindableProperty HasDownloadedProperty = BindableProperty.Create(nameof(HasDownloaded), typeof(bool), typeof(OtherAudioMessageView), false);
        public static readonly BindableProperty HasPlayedProperty = BindableProperty.Create(nameof(HasPlayed), typeof(bool), typeof(OtherAudioMessageView), false);

        /// <summary>
        /// The view model currently subscribed to, kept so the handler can be removed when the
        /// context changes.
        /// </summary>
        private OtherAudioMessageViewModel _viewModel;

        public int DurationInSeconds { get => (int)GetValue(DurationInSecondsProperty); set => SetValue(DurationInSecondsProperty, value); }
        public string AudioPath { get => (string)GetValue(AudioPathProperty); set => SetValue(AudioPathProperty, value); }
        public bool HasDownloaded { get => (bool)GetValue(HasDownloadedProperty); set => SetValue(HasDownloadedProperty, value); }
        public bool HasPlayed { get => (bool)GetValue(HasPlayedProperty); set => SetValue(HasPlayedProperty, value); }

        public OtherAudioMessageView()
        {
            var duration = new Label { VerticalOptions = LayoutOptions.Center };
            // The format appends a double quote, so 12 is shown as 12".
            duration.SetBinding(Label.TextProperty, new Binding(nameof(DurationInSeconds), source: this, stringFormat: "{0}\""));
            var unread = new BoxView { Color = Color.Red, WidthRequest = 8, HeightRequest = 8, CornerRadius = 4, VerticalOptions = LayoutOptions.Center };
            // The dot shows while HasPlayed is false and hides once it turns true.
            unread.SetBinding(IsVisibleProperty, new Binding(nameof(HasPlayed), source: this, converter: new Utilities.Converts.BoolInvertConverter()));
            MessageContent = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { new Image { Source = ImageResourceHelper.GetImageSource("Speaker", true), WidthRequest = 20, HeightRequest = 20 }, duration, unread }
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Unsubscribing first matters when the view is reused for another message. Without it,
            // the old message's Play would still start playback here, and the old view model would
            // keep this view alive.
            if (_viewModel != null)
                _viewModel.Play -= OnPlay;
            _viewModel = BindingContext as OtherAudioMessageViewModel;
            // A context of any other type leaves _viewModel null with no handler attached.
            if (_viewModel != null)
                _viewModel.Play += OnPlay;
        }

        private void OnPlay(object sender, string path)
        {
            // When the platform has no audio player, nothing plays and no error is raised.
            AppManager.Instance.GetManager<IPlatformManager>().AudioPlayer?.Play(path);
        }
    }
}
