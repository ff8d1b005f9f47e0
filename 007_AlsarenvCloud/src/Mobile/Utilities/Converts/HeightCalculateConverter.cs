/*
 * Works out the display height of an image held as bytes so that it fills the screen width at its
 * own aspect ratio, reading the pixel size through the IImageSizeHelper dependency service.
 */
#region

using System;
using System.Globalization;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    public class HeightCalculateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return 0;
            var imageSizeHelper = DependencyService.Get<IImageSizeHelper>();
            var imageBytes = (byte[])value;
            var imageSize = imageSizeHelper.GetImageSize(imageBytes);
            if (imageSize.Width > 0 && imageSize.Height > 0)
            {
                float screenWidth = App.ScreenWidth / App.Density;
                // Height scales with the width ratio, e.g. an 800x600 image and a screen width of
                // 360 give 600*360/800 = 270; a missing or non-positive size gives 0.
                var scale = (imageSize.Height * screenWidth) / imageSize.Width;
                return (int)scale;
            }
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
