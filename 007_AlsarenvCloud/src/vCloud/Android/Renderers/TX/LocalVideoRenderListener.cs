/*
 * A TRTC render listener for local video frames: it turns each I420 frame into an ABGR byte array
 * and an ARGB_8888 Bitmap and passes them to the callback. The byte buffer and the bitmap are kept
 * between frames and replaced only when the frame size changes. One VideoFrameData object is
 * reused for every call, so the next frame overwrites what the callback received.
 */
using System;
using Alsaren.vCloud.Common.Client.Protocol.Base;
using Android.App;
using Android.Graphics;
using Com.Tencent.Trtc;
using vCloud.Android.Utilities;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;

namespace vCloud.Android.Renderers.TX
{
    public class LocalVideoRenderListener : Java.Lang.Object, Com.Tencent.Trtc.TRTCCloudListener.ITRTCVideoRenderListener
    {
        /// <summary>
        /// Both start at 0, so the first real frame always allocates the buffer and the bitmap.
        /// </summary>
        private int _lastWidth;
        private int _lastHeight;
        private int _imageLength;
        private byte[] _bytes;
        private Bitmap _bitmap;
        private VideoFrameData _localdata;

        private readonly Action<VideoFrameData> _callBack;
        public LocalVideoRenderListener(Action<VideoFrameData> callBack)
        {
            _callBack = callBack;
        }
        public void OnRenderVideoFrame(string userId, int streamType, TRTCCloudDef.TRTCVideoFrame frame)
        {
            try
            {
                var width = frame.Width;
                var height = frame.Height;
                if (height != _lastHeight || width != _lastWidth)
                {
                    _lastWidth = width;
                    _lastHeight = height;
                    // Four bytes per pixel; for example, 640×480 gives 1,228,800 bytes.
                    _imageLength = width * height * 4;
                    if (_bytes == null)
                        _bytes = new byte[_imageLength];
                    else
                        Array.Resize(ref _bytes, _imageLength);
                    // The old bitmap is recycled before it is replaced, which frees its native
                    // pixel memory.
                    _bitmap?.Recycle();
                    _bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
                }

                YuvHelper.ConvertI420ToABGR(frame.Buffer, _bytes, width, height);
                YuvHelper.ConvertABGRToBitmap(_bytes, _bitmap, _imageLength);
                // The frame object is created once, and later frames overwrite its fields in
                // place.
                if (_localdata == null)
                {
                    _localdata = new VideoFrameData(width, height, _bytes, null)
                    {
                        ImageData = _bitmap
                    };
                }
                else
                {
                    _localdata.Width = width;
                    _localdata.Height = height;
                    _localdata.Data = _bytes;
                    _localdata.ImageData = _bitmap;
                }
                _callBack?.Invoke(_localdata);
            }
            catch (Exception exception)
            {
                // A failed conversion is logged, and that frame is dropped without calling the
                // callback.
                Logger.WriteLineError($"Receive Local Image Error:{exception}");
            }
        }
    }
}
