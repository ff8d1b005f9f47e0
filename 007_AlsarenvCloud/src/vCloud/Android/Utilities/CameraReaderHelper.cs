/*
 * Receives camera frames through an ImageReader surface, repacks each YUV_420_888 image into one
 * contiguous byte buffer, optionally rotates it, converts it to ABGR and raises
 * CaptureImageChanged. InitImageReader must run first, since it creates the reader and the surface
 * that GetInputSurface returns, and frames then arrive on the supplied background handler. The
 * screen-status subscription made in the constructor sets _needRotate, which chooses between the
 * rotated portrait path and the straight path. Buffers and the VideoFrameData object are kept
 * between frames and reallocated only when the frame size changes.
 */
using System;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.OS;
using Android.Views;
using Java.Nio;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common;

namespace vCloud.Android.Utilities
{
    public class CameraReaderHelper : Java.Lang.Object, ImageReader.IOnImageAvailableListener
    {
        const int YUV420P = 0;
        const int YUV420SP = 1;
        const int NV21 = 2;
        /// <summary>
        /// Lets the reader hold up to three images at once; AcquireLatestImage drops older queued
        /// ones.
        /// </summary>
        const int MAX_IMAGE_NUMBER = 3;
        private ImageReader _imageReader;
        private Surface _inputSurface;
        private Handler _mBackgroundHandler;
        /// <summary>
        /// Holds the repacked frame, luma followed by chroma, sized width × height × 12 / 8, for
        /// example 460800 bytes for 640 × 480.
        /// </summary>
        private byte[] _yuvBytes;
        /// <summary>
        /// Destination of the NV21 rotation; it is allocated only while rotation is on.
        /// </summary>
        private byte[] _rotateBytes;
        /// <summary>
        /// Direct buffer for the ABGR output, four bytes per pixel.
        /// </summary>
        private ByteBuffer _abgr;
        private Bitmap _bitmap;
        /// <summary>
        /// The same instance is passed for every frame, so subscribers get the same object and
        /// arrays, which the next frame overwrites.
        /// </summary>
        private VideoFrameData _frameData;
        private int _lastWidth;
        private int _lastHeight;
        private bool _isFront;
        private bool _needRotate;
        private IScreenStatusManager _screenStatusManager;

        public event EventHandler<VideoFrameData> CaptureImageChanged;

        public CameraReaderHelper(Handler backgroundHandler)
        {
            _mBackgroundHandler = backgroundHandler;

            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;
            // Rotation starts on if the screen is already portrait when the helper is built.
            _needRotate = _screenStatusManager.CurrentScreenStatus == ScreenStatus.Portrait;
        }

        /// <summary>
        /// Unsubscribes from screen status changes. Dispose also unsubscribes.
        /// </summary>
        ~CameraReaderHelper()
        {
            _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing means the screen status manager no longer references this object after
            // disposal.
            if (disposing)
                _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
            base.Dispose(disposing);
        }

        public void InitImageReader(int width, int height, bool isFront = true)
        {
            _imageReader = ImageReader.NewInstance(width, height, ImageFormatType.Yuv420888, MAX_IMAGE_NUMBER);
            _imageReader.SetOnImageAvailableListener(this, _mBackgroundHandler);
            // GetInputSurface returns this surface, and it stays null until this method runs.
            _inputSurface = _imageReader.Surface;
            _isFront = isFront;
        }

        public Surface GetInputSurface()
        {
            return _inputSurface;
        }

        public void SwitchCamera()
        {
            // Flipping this flag only changes the rotation angle, 270° for front and 90° for back;
            // the reader itself is untouched.
            _isFront = !_isFront;
        }

        public void OnImageAvailable(ImageReader reader)
        {
            // AcquireLatestImage returns null when no new image is queued, which ends the call.
            using (var image = reader.AcquireLatestImage())
            {
                if (image == null)
                    return;
                try
                {
                    var planes = image.GetPlanes();
                    // Every buffer is reallocated on the first frame and on any size change; if
                    // rotation is off here, _rotateBytes is allocated later by
                    // OnScreenStatusChanged.
                    if (_lastWidth != image.Width || _lastHeight != image.Height)
                    {
                        _lastWidth = image.Width;
                        _lastHeight = image.Height;
                        _frameData = new VideoFrameData(_lastWidth, _lastHeight, null, null);
                        _abgr = ByteBuffer.AllocateDirect(_lastWidth * _lastHeight * 4);
                        _yuvBytes = new byte[_lastWidth * _lastHeight * ImageFormat.GetBitsPerPixel(ImageFormatType.Yuv420888) / 8];
                        if (_needRotate)
                            _rotateBytes = new byte[_yuvBytes.Length];
                    }

                    if (_needRotate)
                    {
                        // The portrait path repacks the frame as NV21 (Y, then interleaved VU),
                        // rotates it, converts it to I420 with width and height swapped, then
                        // converts that to ABGR; _yuvBytes is reused as the Nv21ToI420
                        // destination.
                        GetBytesFromImageAsType(image, _yuvBytes, NV21);

                        YuvHelper.RotateNV21(_yuvBytes, _lastWidth, _lastHeight, _rotateBytes,  _isFront ? 270 : 90);
                        YuvHelper.Nv21ToI420(_rotateBytes, _lastHeight, _lastWidth, _yuvBytes);
                        YuvHelper.ConvertI420ToABGR(_yuvBytes, _abgr, _lastHeight, _lastWidth);

                        // After a 90° or 270° turn the dimensions swap, so 640 × 480 becomes 480 ×
                        // 640.
                        _frameData.Width = _lastHeight;
                        _frameData.Height = _lastWidth;
                    }
                    else
                    {
                        // The landscape path converts the planar layout, Y then U then V, straight
                        // to ABGR with the original dimensions.
                        GetBytesFromImageAsType(image, _yuvBytes, YUV420P);
                        YuvHelper.ConvertI420ToABGR(_yuvBytes, _abgr, _lastWidth, _lastHeight);

                        _frameData.Width = _lastWidth;
                        _frameData.Height = _lastHeight;
                    }

                    _frameData.Data = _yuvBytes;
                    _frameData.ImageData = _abgr;
                    // Subscribers are called on the background handler's thread.
                    CaptureImageChanged?.Invoke(this, _frameData);
                }
                catch (Exception ex)
                {
                    // On an error the exception is logged and the frame is skipped, and the
                    // finally block still closes the image.
                    Logger.WriteLineError($"OnImageAvailable error :{ex}");
                }
                finally
                {
                    image.Close();
                }
            }
        }

        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            // The flag is recorded even before any frame, so the first frame's allocation follows
            // the current orientation.
            _needRotate = e == ScreenStatus.Portrait;
            // With no frame yet the size is unknown, so allocation is left to OnImageAvailable.
            if (_yuvBytes == null)
                return;
            if (_needRotate)
            {
                // In portrait the bitmap is sized for the rotated orientation, height × width.
                _bitmap = Bitmap.CreateBitmap(_lastHeight, _lastWidth, Bitmap.Config.Argb8888);
                _rotateBytes = new byte[_yuvBytes.Length];
            }
            else
            {
                _bitmap = Bitmap.CreateBitmap(_lastWidth, _lastHeight, Bitmap.Config.Argb8888);
            }
        }

        /// <summary>
        /// Copies the three planes of a YUV_420_888 image into yuvBytes, dropping row padding and
        /// chroma pixel gaps. The chroma then follows the width × height luma bytes in a layout set
        /// by type: YUV420P puts all U then all V, YUV420SP interleaves UV pairs and NV21
        /// interleaves VU pairs.
        /// </summary>
        private void GetBytesFromImageAsType(global::Android.Media.Image image, byte[] yuvBytes, int type)
        {
            try
            {
                global::Android.Media.Image.Plane[] planes = image.GetPlanes();
                int width = image.Width;
                int height = image.Height;
                int i = 0;
                // Each chroma plane is a quarter of the luma size because it is subsampled by two
                // in both directions.
                byte[] unival = new byte[width * height / 4];
                byte[] vnival = new byte[width * height / 4];
                int ui = 0;
                int vi = 0;
                int pixelStride;
                int rowStride;
                for (int j = 0; j < planes.Length; j++)
                {
                    pixelStride = planes[j].PixelStride;
                    rowStride = planes[j].RowStride;
                    ByteBuffer buffer = planes[j].Buffer;

                    // The whole plane buffer is copied out so that indexes can walk it using the
                    // reported strides.
                    byte[] bytes = new byte[buffer.Capacity()];
                    buffer.Get(bytes);

                    int srcIndex = 0;
                    if (j == 0)
                    {
                        // Each luma row copies width bytes, while the source moves by rowStride,
                        // which may include padding.
                        for (int k = 0; k < height; k++)
                        {
                            Array.Copy(bytes, srcIndex, yuvBytes, i, width);
                            srcIndex += rowStride;
                            i += width;
                        }
                    }
                    else if (j == 1)
                    {
                        // Each chroma row takes width / 2 samples, stepping by pixelStride, which
                        // is 2 when U and V are interleaved in memory and 1 when they are planar.
                        for (int k = 0; k < height / 2; k++)
                        {
                            for (int l = 0; l < width / 2; l++)
                            {
                                unival[ui++] = bytes[srcIndex];
                                srcIndex += pixelStride;
                            }
                            // This moves srcIndex to the next row: width / 2 steps of 2 advance it
                            // by width, so it adds rowStride − width, and with width 4 and
                            // rowStride 8 it goes from 4 to 8. Other pixel strides get no row
                            // adjustment.
                            if (pixelStride == 2)
                            {
                                srcIndex += rowStride - width;
                            }
                            else if (pixelStride == 1)
                            {
                                srcIndex += rowStride - width / 2;
                            }
                        }
                    }
                    else if (j == 2)
                    {
                        // The V plane is walked the same way as the U plane, filling vnival.
                        for (int k = 0; k < height / 2; k++)
                        {
                            for (int l = 0; l < width / 2; l++)
                            {
                                vnival[vi++] = bytes[srcIndex];
                                srcIndex += pixelStride;
                            }
                            if (pixelStride == 2)
                            {
                                srcIndex += rowStride - width;
                            }
                            else if (pixelStride == 1)
                            {
                                srcIndex += rowStride - width / 2;
                            }
                        }
                    }
                }
                // By this point i equals width × height, the end of the luma bytes, so chroma is
                // written from there.
                switch (type)
                {
                    case YUV420P:
                        System.Array.Copy(unival, 0, yuvBytes, i, unival.Length);
                        System.Array.Copy(vnival, 0, yuvBytes, i + unival.Length, vnival.Length);
                        break;
                    case YUV420SP:
                        for (int j = 0; j < vnival.Length; j++)
                        {
                            yuvBytes[i++] = unival[j];
                            yuvBytes[i++] = vnival[j];
                        }

                        break;
                    case NV21:
                        for (int j = 0; j < vnival.Length; j++)
                        {
                            yuvBytes[i++] = vnival[j];
                            yuvBytes[i++] = unival[j];
                        }

                        break;
                }
            }
            catch (Exception e)
            {
                // A failure is logged and swallowed, so yuvBytes may be left partly written.
                Logger.WriteLineError($"GetBytesFromImageAsType error: {e}");
            }
        }
    }
}
