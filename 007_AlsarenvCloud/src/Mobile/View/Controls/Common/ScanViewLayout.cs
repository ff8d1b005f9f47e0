/*
 * Builds a scan overlay with two children in the same grid cell: a centered 220×220 transparent
 * square with a white border, and a translated hint pinned to the bottom with a 40-unit bottom
 * margin.
 */
using Alsaren.IUS.Common.Utilities;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// The frame drawn over the camera while scanning, with a hint shown while IsLableVisible.
    /// </summary>
    public class ScanViewLayout : Grid
    {
        public ScanViewLayout()
        {
            var frame = new Frame { BorderColor = Color.White, BackgroundColor = Color.Transparent, WidthRequest = 220, HeightRequest = 220, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HasShadow = false };
            var hint = new Label { Text = TranslateHelper.Translate("ScanQrCode"), TextColor = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.End, Margin = new Thickness(0, 0, 0, 40) };
            // The hint's visibility follows IsLableVisible on whatever BindingContext the layout
            // inherits.
            hint.SetBinding(IsVisibleProperty, "IsLableVisible");
            Children.Add(frame);
            Children.Add(hint);
        }
    }
}
