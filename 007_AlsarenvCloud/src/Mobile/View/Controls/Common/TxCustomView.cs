/*
 * Displays live video frames as an image. Each raw RGBA frame passed to SetCurrentFrame is encoded
 * to PNG with SkiaSharp and shown through a stream, with the UI update posted to the main thread.
 * Taps report the view's Id as a string through ViewTouched, and a pan gesture moves the view by
 * translation when IsMoveAble is set.
 */
using System;
using System.IO;
using Alsaren.vCloud.Push.Configuration;
using SkiaSharp;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// Shows the frames of a live video (RGBA pixels of VideoFrameData) and reports taps with its Id.
    /// A movable view (IsMoveAble) can be dragged.
    /// </summary>
    public class TxCustomView : ContentView
    {
        public static readonly BindableProperty IsMoveAnimateProperty = BindableProperty.Create(nameof(IsMoveAnimate), typeof(bool), typeof(TxCustomView), false);

        private readonly Image _image = new Image { Aspect = Aspect.AspectFill };
        /// <summary>
        /// The translation at the start of a pan; running updates add to it, so a second drag
        /// continues from where the first one ended.
        /// </summary>
        private double _startX, _startY;

        public bool IsMoveAnimate { get => (bool)GetValue(IsMoveAnimateProperty); set => SetValue(IsMoveAnimateProperty, value); }
        public bool IsMoveAble { get; set; }

        public event EventHandler<VideoFrameData> VideoFrameDataChanged;
        public event EventHandler<string> ViewTouched;

        public TxCustomView()
        {
            Content = _image;
            var tap = new TapGestureRecognizer();
            // Id is the element's Guid, so listeners receive its string form.
            tap.Tapped += (s, e) => ViewTouched?.Invoke(this, Id.ToString());
            GestureRecognizers.Add(tap);
            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);
        }

        /// <summary>
        /// Shows the frame (null clears the view) and raises VideoFrameDataChanged.
        /// </summary>
        public void SetCurrentFrame(VideoFrameData frame)
        {
            VideoFrameDataChanged?.Invoke(this, frame);
            // Listeners are told of every frame, including null or empty ones, before it is
            // checked. A null frame, null pixel data, or a zero or negative size clears the image
            // instead of encoding it.
            if (frame?.Data == null || frame.Width <= 0 || frame.Height <= 0)
            {
                Device.BeginInvokeOnMainThread(() => _image.Source = null);
                return;
            }
            byte[] png;
            // The data is read as 8-bit RGBA rows of Width × 4 bytes, so a 640×480 frame reads
            // 1,228,800 bytes.
            var info = new SKImageInfo(frame.Width, frame.Height, SKColorType.Rgba8888);
            using (var image = SKImage.FromPixelCopy(info, frame.Data))
            using (var data = image?.Encode(SKEncodedImageFormat.Png, 100))
                png = data?.ToArray();
            // If SkiaSharp cannot build or encode the image, png stays null and the previous frame
            // stays on screen. The array is captured, so each stream request gets a fresh
            // MemoryStream over it.
            if (png != null)
                Device.BeginInvokeOnMainThread(() => _image.Source = ImageSource.FromStream(() => new MemoryStream(png)));
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (!IsMoveAble)
                return;
            // Only Started and Running are handled, so on Completed or Canceled the view keeps its
            // last translation. Example: starting at TranslationX 30 and dragging 40 to the right
            // gives 70.
            if (e.StatusType == GestureStatus.Started)
            {
                _startX = TranslationX;
                _startY = TranslationY;
            }
            else if (e.StatusType == GestureStatus.Running)
            {
                TranslationX = _startX + e.TotalX;
                TranslationY = _startY + e.TotalY;
            }
        }
    }
}
