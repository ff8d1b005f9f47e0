/*
 * Turns decoded remote TRTC video frames into per-user ABGR images and hands them to a callback.
 * For each I420 frame, OnRenderVideoFrame finds or creates that user's UserFrameCache and
 * reallocates its direct buffer when the frame size changes. It then converts the frame into that
 * buffer with YuvHelper and updates one reused RemoteVideoFrameData before invoking the callback.
 */
using Alsaren.vCloud.Push.Configuration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using IdQueue = System.Collections.Generic.Dictionary<string, int>;
using Com.Tencent.Trtc;
using Alsaren.IUS.Common.Log;
using Android.Opengl;
using Com.Tencent.Rtmp.Ui;
using Android.Util;
using SkiaSharp;
using vCloud.Android.Utilities;
using Java.Nio;

namespace vCloud.Android.Renderers.TX
{
    public class RemoteVideoRenderListener : Java.Lang.Object, TRTCCloudListener.ITRTCVideoRenderListener
    {
        private readonly Action<RemoteVideoFrameData> _callBack;

        /// <summary>
        /// The cache is keyed by user id only and streamType is ignored, so all streams of one user
        /// share one cache and one buffer.
        /// </summary>
        private ConcurrentDictionary<string, UserFrameCache> _remoteFrameCaches =
         new ConcurrentDictionary<string, UserFrameCache>();
        public RemoteVideoRenderListener(Action<RemoteVideoFrameData> callBack)
        {
            _callBack = callBack;
        }
        // Android的编码格式都是i420格式，返回的也是i420
        public void OnRenderVideoFrame(string userId, int streamType, TRTCCloudDef.TRTCVideoFrame frame)
        {
            try
            {
                if (!_remoteFrameCaches.ContainsKey(userId))
                {
                    _remoteFrameCaches[userId] = new UserFrameCache(new RemoteVideoFrameData(userId));
                }
                var cache = _remoteFrameCaches[userId];
                var frameData = cache.FrameData;
                // ABGR uses four bytes per pixel, so a 640 by 480 frame needs 640 * 480 * 4 =
                // 1,228,800 bytes.
                int length = frame.Width * frame.Height * 4;


                int height = frame.Height;
                int width = frame.Width;
                // A new cache starts at 0 by 0, so the first frame with a nonzero size always
                // allocates. Later frames reuse the buffer until the size changes.
                if (width != cache.LastWidth || height != cache.LastHeight)
                {
                    cache.LastWidth = width;
                    cache.LastHeight = height;
                    cache.Buffer = ByteBuffer.AllocateDirect(length);
                }

                YuvHelper.ConvertI420ToABGR(frame.Buffer, cache.Buffer, width, height);

                if (frameData.Data == null)
                {
                    frameData.Data = new VideoFrameData(width, height, null, null) { ImageData = cache.Buffer };
                }
                else
                {
                    frameData.Data.Width = width;
                    frameData.Data.Height = height;
                    frameData.Data.ImageData = cache.Buffer;
                }

                // The callback receives the same object and buffer every time, and the next frame
                // from that user overwrites them, so it must copy whatever it keeps.
                _callBack?.Invoke(frameData);
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown by the callback, is logged, and that frame
                // goes no further.
                Logger.WriteLineError($"Receive Remote Image Error:{ex}");
            }
        }
    }
    /// <summary>
    /// Holds per-user state between frames: the last frame size, the buffer frames are converted
    /// into, and the frame data object handed to the callback.
    /// </summary>
    public class UserFrameCache
    {
        public int LastWidth { get; set; }
        public int LastHeight { get; set; }
        public ByteBuffer Buffer { get; set; }
        public RemoteVideoFrameData FrameData { get; private set; }
        public UserFrameCache(RemoteVideoFrameData frameData)
        {
            FrameData = frameData;
        }
    }
}
