using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// Shows frame PlayIndex of the current display channel; a bad index or frame keeps the last image.
    /// </summary>
    public class StreamImage : Image
    {
        public static readonly BindableProperty PlayIndexProperty = BindableProperty.Create(nameof(PlayIndex), typeof(int), typeof(StreamImage), -1, propertyChanged: (b, o, n) => ((StreamImage)b).LoadFrame());
        public static readonly BindableProperty IsHiddenProperty = BindableProperty.Create(nameof(IsHidden), typeof(bool), typeof(StreamImage), false);

        public int PlayIndex { get => (int)GetValue(PlayIndexProperty); set => SetValue(PlayIndexProperty, value); }
        public bool IsHidden { get => (bool)GetValue(IsHiddenProperty); set => SetValue(IsHiddenProperty, value); }

        /// <summary>
        /// The platform renderer's answer: once a frame is shown, the draw manager's image rectangle follows the view's
        /// size (in pixels), and the draw manager says whether the frame can be drawn on.
        /// </summary>
        public bool GetCanDrawStatus()
        {
            if (Source == null)
                return false;
            var drawManager = AppManager.Instance.GetManager<IDrawManager>();
            var scale = AppManager.Instance.GetManager<IPlatformManager>().Scale;
            drawManager.ReAssignImageRect(PlayIndex, (int)(Height * scale), (int)(Width * scale));
            drawManager.OnRefresh();
            return drawManager.CanDraw;
        }

        private void LoadFrame()
        {
            if (PlayIndex < 0)
                return;
            try
            {
                var channel = AppManager.Instance.GetManager<IDisplayChannelManager>()?.CurrentDisplayChannel;
                var image = channel == null ? null : AlsarenImage.FromBytes(channel.GetImageData(PlayIndex));
                if (image != null)
                    Source = ImageResourceHelper.GetImageSource(image.ImageData);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"StreamImage load frame {PlayIndex} error:{e}");
            }
        }
    }
}
