/*
 * Platform effect that, while attached to a video view, lays the view out inside the control's
 * original box on each prepare and layout change. OnAttached records the control size and
 * subscribes; OnDetached unsubscribes. Both handlers call UpdateVideoSize, which reads the cached
 * size, the element's fill mode and the player's video dimensions. Under ResizeAspect the view is
 * shrunk to the video's aspect ratio and centered. Any other mode restores the full box.
 */
using System;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using Octane.Xamarin.Forms.VideoPlayer;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using Octane.Xamarin.Forms.VideoPlayer.Android.Widget;
using Alsaren.IUS.Common.Log;

namespace vCloud.Android.Effects
{
    public class VideoPlayerEffect : PlatformEffect
    {
        /// <summary>
        /// These hold the size of the control's full box. It is cached once and kept, because after
        /// UpdateVideoSize calls Layout, the view's own Width and Height become the scaled size.
        /// Zero means the size has not been measured yet.
        /// </summary>
        private int _controlWidth = 0;
        private int _controlHeight = 0;

        protected override void OnAttached()
        {
            var control = (VideoView)this.Control;
            if (control != null)
            {
                this._controlWidth = control.Width;
                this._controlHeight = control.Height;
                control.Prepared += this.OnPrepare;
                control.LayoutChange += OnLayoutChanged;
            }
        }

        void OnLayoutChanged(object sender, View.LayoutChangeEventArgs e)
        {
           UpdateVideoSize();
        }

        void OnPrepare(object sender, EventArgs e)
        {
           UpdateVideoSize();
        }

        protected override void OnDetached()
        {
            if (this.Control is VideoView videoView)
            {
                videoView.Prepared -= OnPrepare;
                videoView.LayoutChange -= OnLayoutChanged;
            }
        }


        void UpdateVideoSize()
        {
            try
            {
                var mediaElement = (VideoPlayer)(object)this.Element;
                var videoView = (VideoView)(object)this.Control;

                // At attach time the view may not be laid out yet, so a zero size is read again
                // here on the first prepare or layout change.
                if (this._controlWidth == 0 || this._controlHeight == 0)
                {
                    this._controlWidth = videoView.Width;
                    this._controlHeight = videoView.Height;
                }

                if (mediaElement.FillMode != FillMode.ResizeAspect)
                {
                    this.Control.Layout(0, 0, this._controlWidth, this._controlHeight);
                    return;
                }

                // Without a player, the control size is used instead, so both ratios are 1 and the
                // view fills the box.
                int videoWidth = videoView.Player?.VideoWidth ?? this._controlWidth;
                int videoHeight = videoView.Player?.VideoHeight ?? this._controlHeight;

                double widthRatio = (double)this._controlWidth / videoWidth;
                double heightRatio = (double)this._controlHeight / videoHeight;

                double scale;
                switch (mediaElement.FillMode)
                {
                    case FillMode.ResizeAspect:
                        // The smaller ratio fits the whole frame inside the box. For example, a
                        // 1080x1920 box and a 1920x1080 video give ratios 0.5625 and 1.778, so the
                        // scale is 0.5625 and the size is 1080x608. The view is laid out at left
                        // 0, top 656, right 1080 and bottom 1264.
                        scale = Math.Min(widthRatio, heightRatio);
                        break;
                    case FillMode.ResizeAspectFill:
                        scale = Math.Max(widthRatio, heightRatio);
                        break;
                    default:
                        scale = 1;
                        break;
                }

                var scaledWidth = (int)Math.Round((double)videoWidth * scale);
                var scaledHeight = (int)Math.Round((double)videoHeight * scale);

                int left = (this._controlWidth - scaledWidth) / 2;
                int top = (this._controlHeight - scaledHeight) / 2;
                int right = left + scaledWidth;
                int bottom = top + scaledHeight;

                videoView.Layout(left, top, right, bottom);

            }
            catch (Exception e)
            {

                // Any failure here, including a cast that does not match, is only logged, and the
                // view keeps its current layout.
                Logger.WriteLineError($"Update Video Size Error:{e}");
            }

        }
    }
}
