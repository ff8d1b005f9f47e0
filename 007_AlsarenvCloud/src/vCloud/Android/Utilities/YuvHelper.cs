/*
 * Converts and rotates video frames. I420-to-ABGR and NV21-to-I420 conversions go to YuvUtil, with
 * the overload chosen by whether each argument is a ByteBuffer or a byte array. ABGR bytes are
 * copied straight into a Bitmap's pixels, and RotateNV21 turns an NV21 frame in managed code.
 */
using Android.Graphics;
using Com.Fenritor.Util;
using Java.Nio;
using System.Runtime.InteropServices;

namespace vCloud.Android.Utilities
{
    public class YuvHelper
    {

        public static void ConvertI420ToABGR(ByteBuffer buffer, byte[] bytes, int width, int height)
        {
            YuvUtil.I420ToABGR(buffer, width, height, bytes);
        }

        public static void ConvertI420ToABGR(byte[] bytes, ByteBuffer buffer, int width, int height)
        {
            YuvUtil.I420ToABGR4(bytes, width, height, buffer);
        }
        public static void ConvertI420ToABGR(ByteBuffer i420buffer, ByteBuffer abgrBuffer, int width, int height)
        {
            YuvUtil.I420ToABGR3(i420buffer, width, height, abgrBuffer);
        }

        public static void ConvertI420ToABGR(byte[] bytes, byte[] abgr, int width, int height)
        {
            YuvUtil.I420ToABGR2(bytes, width, height, abgr);
        }
        public static void ConvertABGRToBitmap(byte[] bytes, Bitmap bitmap, int len)
        {
            if (bitmap == null || bitmap.IsRecycled)
                return;
            // Copies len bytes into the locked pixel memory. len must not exceed the array length
            // or the bitmap's byte size, for example 4 × width × height for a 4-byte-per-pixel
            // bitmap.
            Marshal.Copy(bytes, 0, bitmap.LockPixels(), len);
            bitmap.UnlockPixels();
        }

        public static void Nv21ToI420(byte[] src, int width, int height, byte[] dst)
        {
            YuvUtil.Nv21ToI420(src,width,height,dst);
        }

        public static void RotateNV21(byte[] src, int width, int height, byte[] dst, int degree)
        {
            // Any degree other than 90 or 270 leaves dst untouched.
            if (degree == 90)
            {
                int i = 0;//nv21索引
                int offSet = width * height;
                // Each source column is read bottom to top, so the frame turns clockwise and dst
                // is height wide. For a 4×2 frame, dst starts with src[4], src[0], src[5], src[1].
                for (int x = 0; x < width; x++)
                {
                    for (int y = height - 1; y >= 0; y--)
                    {
                        dst[i] = src[width * y + x];
                        i++;
                    }
                }
                int uvHeight = height >> 1;
                int uvWidth = width >> 1;
                for (int x = 0; x < uvWidth; x++)
                {
                    for (int y = uvHeight - 1; y >= 0; y--)
                    {
                        // Shift binds looser than +, so this is (uvWidth*y + x)*2, the first byte
                        // of one interleaved V/U pair; pairs move as units.
                        int position = uvWidth * y + x << 1;
                        dst[i++] = src[offSet + position];
                        dst[i++] = src[offSet + position + 1];
                    }
                }

            }
            else if (degree == 270)
            {
                int i = 0;
                //y分量旋转270度
                for (var x = width - 1; x >= 0; x--)
                {
                    // offSet − (y*width + x) simplifies to width*(height−1−y) + x. Column x is
                    // therefore read from the bottom row up, starting with the rightmost column.
                    var offSet = width * (height - 1) + (x << 1);
                    for (var y = 0; y < height; y++)
                    {
                        dst[i++] = src[offSet - (y * width + x)];
                    }
                }
                //uv分量旋转270度
                var temp = width * height;
                var uvHeight = height >> 1;
                i = temp;
                for (var x = width - 1; x > 0; x = x - 2)
                {
                    // The two reads reduce to temp + width*(uvHeight−1−y) + x − 1 and the same +
                    // x, so each byte pair keeps its order while x steps left by 2.
                    var offSet = width * (uvHeight - 1) + (x << 1) + temp;
                    for (var y = 0; y < uvHeight; y++)
                    {
                        dst[i++] = src[offSet - 2 - (y * width + x - 1)];
                        dst[i++] = src[offSet - (y * width + x)];
                    }
                }
            }
        }

    }
}
