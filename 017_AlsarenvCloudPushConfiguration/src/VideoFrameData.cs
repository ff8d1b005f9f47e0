/*
 * Holds one video frame's size, pixel bytes and an optional image object, with a release callback
 * supplied by the caller. Dispose, whether called directly or by the finalizer, hands ImageData to
 * that callback at most once.
 */
using System;

namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// 视频每帧数据
    /// </summary>
    public class VideoFrameData:IDisposable
    {
        private readonly Action<object> _dispose;
        private bool _disposed;
        /// <summary>
        /// 图像宽度
        /// </summary>
        public int Width { set; get; }
        /// <summary>
        /// 图像高度
        /// </summary>
        public int Height { set; get; }
        /// <summary>
        /// 图片流 BGR32 大端（最好与系统同端） Color
        /// </summary>
        public byte[] Data { set; get; }
        /// <summary>
        /// 图像数据
        /// </summary>
        public object ImageData { set; get; }
        /// <summary>
        /// 识别器 Key
        /// </summary>
        public string Key { get; set; }

        public VideoFrameData(int width, int height, byte[] data, Action<object> dispose = null)
        {
            this.Width = width;
            this.Height = height;
            this.Data = data;
            _dispose = dispose;
        }

        /// <summary>
        /// A frame that is never disposed still reaches the callback when it is collected.
        /// </summary>
        ~VideoFrameData()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                // ImageData is read now, not at construction, so the callback gets its latest
                // value.
                _dispose?.Invoke(ImageData);
                _disposed = true;
            }
        }
    }
}
