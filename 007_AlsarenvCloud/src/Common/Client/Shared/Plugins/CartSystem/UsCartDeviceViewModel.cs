/*
 * Holds the video settings for one cart device: play URL, width, height and visibility, all taken
 * from a DeviceContent. Each setter raises a change notice only when the value actually differs.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.CartSystem
{
    public class UsCartDeviceViewModel : ViewModel
    {
        private string _playUrl;
        private int _width;
        private int _height;

        public string PlayUrl
        {
            get => _playUrl;
            set
            {
                if (_playUrl != value)
                {
                    _playUrl = value;
                    OnPropertyChanged(nameof(PlayUrl));
                }
            }
        }

        public int Width
        {
            get => _width;
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged(nameof(Width));
                }
            }
        }

        public int Height
        {
            get => _height;
            set
            {
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged(nameof(Height));
                }
            }
        }

        /// <summary>
        /// Null content hides the view and leaves the URL and size at their defaults. Disabled
        /// content is also hidden and gets no URL, but its width and height are still copied. For
        /// example, a disabled 640 by 480 content gives IsVisible false, PlayUrl null, Width 640
        /// and Height 480.
        /// </summary>
        public UsCartDeviceViewModel(DeviceContent content, string playUrl)
        {
            if (content == null)
            {
                IsVisible = false;
            }
            else
            {
                if (content.IsEnabled)
                {
                    PlayUrl = playUrl;
                }

                IsVisible = content.IsEnabled;
                Width = content.Width;
                Height = content.Height;
            }
        }
    }
}
