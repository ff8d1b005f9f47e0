/*
 * Picks an icon for a toggle: the converter parameter, an ImageParameterEnum, names the control,
 * and the bool chooses between that control's two image resource names. Each case hands a name to
 * GetImageSource, which defers the actual load to LoadImageHelper through a stream factory. A
 * parameter outside the listed cases gives null.
 */
#region

using System;
using System.Globalization;

using Alsaren.vCloud.Common.Client.Common.Utilities;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class BoolToImageConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isShow = (bool)value;
            // Unboxing throws unless the parameter is a boxed ImageParameterEnum, so XAML must
            // pass an enum value rather than a string.
            var parameterEnum = (ImageParameterEnum)parameter;
            ImageSource result = null;
            // Where a pair has a Selected or Pressed name, that name goes with true, except
            // BeginSoon, where true gives the plain name; Cover ignores the bool and always gives
            // the same image.
            switch (parameterEnum)
            {
                case ImageParameterEnum.Eye:
                    result = GetImageSource(isShow ? "EyeClose" : "EyeOpen");
                    break;
                case ImageParameterEnum.Video:
                    result = GetImageSource(isShow ? "RecoverVideo" : "ExpandVideo");
                    break;
                case ImageParameterEnum.Report:
                    result = GetImageSource(isShow ? "RemoteReport" : "LocalReport");
                    break;
                case ImageParameterEnum.Measure:
                    result = GetImageSource(isShow ? "SelectedAnnotation" : "Annotation");
                    break;
                case ImageParameterEnum.Evaluate:
                    result = GetImageSource(isShow ? "SelectedComment" : "Comment");
                    break;
                case ImageParameterEnum.StraightLine:
                    result = GetImageSource(isShow ? "StraightSelected" : "Straight");
                    break;
                case ImageParameterEnum.Area:
                    result = GetImageSource(isShow ? "AreaSelected" : "Area");
                    break;
                case ImageParameterEnum.Cover:
                    result = GetImageSource("AssignTerminal");
                    break;
                case ImageParameterEnum.BeginSoon:
                    result = GetImageSource(isShow ? "BeginSoon" : "BeginSoonPressed");
                    break;
                case ImageParameterEnum.MyCourse:
                    result = GetImageSource(isShow ? "MyCoursePressed" : "MyCourse");
                    break;
                case ImageParameterEnum.HistoryVideo:
                    result = GetImageSource(isShow ? "HistoryVideoSelected" : "HistoryVideo");
                    break;
                // Player
                case ImageParameterEnum.FullScreen:
                    result = GetImageSource(isShow ? "FullScreenRetract" : "FullScreenExpand");
                    break;
                case ImageParameterEnum.Mute:
                    result = GetImageSource(isShow ? "MuteSelected" : "MuteUnSelected");
                    break;
                case ImageParameterEnum.HandsFree:
                    result = GetImageSource(isShow ? "HandsFreeSelected" : "HandsFreeUnSelected");
                    break;
                default:
                    // An unlisted parameter returns a null source, so the bound image gets no
                    // picture.
                    result = null;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The factory only runs when Xamarin.Forms opens the stream, so no resource is read while
        /// the converter itself runs.
        /// </summary>
        private ImageSource GetImageSource(string source)
        {
            return ImageSource.FromStream(() => LoadImageHelper.LoadImageStream(source));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
