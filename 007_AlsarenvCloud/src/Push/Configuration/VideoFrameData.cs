/*
 * Containers for video frame data: a sequential struct describing a frame in memory, a frame class
 * that passes its ImageData to a caller-supplied release callback once, and a reusable byte buffer
 * held per remote user. VideoFrameData runs the callback either on Dispose or from its finalizer.
 * RemoteVideoFrameData pairs a user id with the latest frame and a buffer of its own.
 */
using System;
using System.Runtime.InteropServices;

namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// Sequential layout keeps the fields in declaration order for marshalling: data pointer,
    /// width, height, then video type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VideoFrame
    {
        /// <summary>
        /// 数据内存指针
        /// </summary>
        public IntPtr mDataBuf { get;  }
        /// <summary>
        /// width
        /// </summary>
        public int mWidth { get;  }

        /// <summary>
        /// height
        /// </summary>
        public int mHeight { get;  }
        /// <summary>
        /// video type
        /// </summary>
        public int mVideoType { get; }
    }
    /// <summary>
    ///  视频帧数据
    /// </summary>
    public class VideoFrameData: IDisposable
    {
        /// <summary>
        /// Called with ImageData when the frame is released; may be null, in which case release
        /// does nothing but set the flag.
        /// </summary>
        private readonly Action<object> _dispose;
        private bool _disposed;
        /// <summary>
        /// 视频帧宽度
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 视频帧高度
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 视频帧数据
        /// </summary>
        public byte[] Data { get; set; }

        public object ImageData { get; set; }

        /// <summary>
        /// 识别器 Key
        /// </summary>
        public string Key { get; set; }

        public VideoFrameData(int width, int height, byte[] data,Action<object> dispose=null)
        {
            Width = width;
            Height = height;
            Data = data;
            _dispose = dispose;
        }

        /// <summary>
        /// The finalizer runs the same callback if Dispose was never called; the _disposed flag
        /// stops the callback from running a second time when both paths occur.
        /// </summary>
        ~VideoFrameData()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                // ImageData is read at release time, so the value assigned last, not the one at
                // construction, is what the callback receives.
                _dispose?.Invoke(ImageData);
                _disposed = true;
            }
        }
    }

    public class ImageDateBuffer : IDisposable
    {
        private uint _width;
        private uint _height;
        private int _dataSize;
        private byte[] _buffer;
        public void SetBufferSize(uint width, uint height, int dataSize)
        {
            // Reallocates only when one of the three sizes changes, e.g. 640 x 480 with 4 bytes
            // per pixel gives 1,228,800 bytes; repeating the same sizes keeps the existing array.
            if (width != _width || height != _height || dataSize != _dataSize)
            {
                _buffer = new byte[width * height * dataSize];
                _width = width;
                _height = height;
                _dataSize = dataSize;
            }
        }

        public void SetBuffer(byte[] image)
        {
            // An image replaces the buffer only while a buffer exists; when _buffer is null the
            // call does nothing. The array is stored by reference, not copied.
            if (_buffer != null)
            {
                _buffer = image;
            }
        }

        public byte[] GetBuffer()
        {
            return _buffer;
        }

        /// <summary>
        /// Drops the array reference; while _buffer is null, SetBuffer ignores new images.
        /// </summary>
        public void Dispose()
        {
            _buffer = null;
        }
    }

    /// <summary>
    /// 对方的推流帧数据
    /// </summary>
    public class RemoteVideoFrameData
    {
        public string UserId { get; }

        public VideoFrameData Data { get; set; }

        public ImageDateBuffer ImageDateBuffer { get; }
        public RemoteVideoFrameData(string userId)
        {
            this.UserId = userId;
            // Each remote user gets a separate buffer, created with no array; Data stays null
            // until a frame is assigned.
            this.ImageDateBuffer = new ImageDateBuffer();
           
        }
    }
}
