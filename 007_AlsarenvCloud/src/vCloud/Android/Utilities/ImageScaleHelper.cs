/*
 * Picks a display size for a bitmap within a 200 to 400 pixel range on each side. A short side is
 * raised to 200 with the other side capped at 400, an image that already fits inside 400x400 is
 * kept, and a larger one is scaled down to fit with each side floored at 200. Capping and flooring
 * can change the aspect ratio.
 */
using System;
using Android.Graphics;

namespace vCloud.Android.Utilities
{
    class ImageScaleHelper
    {
        public static ImageSize GetImageSize(Bitmap bitmap)
        {
            var rawWidth = bitmap.Width;
            var rawHeight = bitmap.Height;
            var rawSize = new ImageSize(rawWidth, rawHeight);

            var maxWidth = 400;
            var maxHeight = 400;

            var minWidth = 200;
            var minHeight = 200;

            //如果图片的高度小于最小的需求高度
            if (rawHeight < minHeight)
            {
                rawSize.Height = minHeight;
                // Integer arithmetic: 100x50 gives height 200 and width 100*200/50 = 400, so
                // 400x200. 300x50 gives 1200, which is capped to 400x200. Height is checked first,
                // so an image small in both sides is scaled by height.
                var temWidth = rawWidth * minHeight / rawHeight;
                rawSize.Width = temWidth > maxWidth ? maxWidth : temWidth;
                return rawSize;
            }
            //如果图片的宽度小于最小的需求宽度
            if (rawWidth < minWidth)
            {
                rawSize.Width = minWidth;
                var temHeight = rawHeight * minWidth / rawWidth;
                rawSize.Height = temHeight > maxHeight ? maxHeight : temHeight;
                return rawSize;
            }

            //如果图片在需求范围内
            var multiple = Math.Min(maxWidth / (double)rawWidth, maxHeight / (double)rawHeight);
            if (multiple > 1)
            {
                return rawSize;
            }

            rawSize.Width = (int)(multiple * rawWidth) < minWidth ? minWidth : (int)(multiple * rawWidth);
            rawSize.Height = (int)(multiple * rawHeight) < minHeight ? minHeight : (int)(multiple * rawHeight);

            return rawSize;
        }
    }
}
