/*
 * Plays back a frame file frame by frame on a timer. The constructor checks a length-prefixed
 * UTF-16 header and version 3, reads the frame rate from the probe block, skips one int, keeps an
 * extended data block, and loads a table with one file offset per frame. Each timer tick reads the
 * frame at the current offset, decodes it with SkiaSharp, and raises VideoFrameDataChanged with
 * 4-byte pixels; after the last frame it stops and raises PlayEnded. Every read moves the one
 * shared stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using Newtonsoft.Json;
using SkiaSharp;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    public class VidVideoPlayer : IIVideoPlayer, IDisposable
    {
		 private const string Header = "ALSAREN IMAGE DATA";
        private const int Version = 3;
         private  readonly long _indexStartPosition;
        private  readonly List<long> _imageDataIndexes;
        private  readonly CacheData _basicDataIndex;
        private  readonly Stream _stream;

		private int _currentIndex;

        private bool _disposed;
        public int FrameRate {get; set;}
		private readonly byte[] extendedData;

		 private System.Timers.Timer _timer;
		 private readonly object _locker=new object();
         private readonly object _insertLocker=new object();

         public float TotalTime {get;}
        private bool _isPlaying;
        public bool IsPlaying
        {
            get => _isPlaying;
            set
            {
                if (_isPlaying != value)
                {
                    _isPlaying = value;
                    IsPlayingChanged?.Invoke(this, _isPlaying);
                }
            }
        }

        public int ImageCount { get; set; }
        public event EventHandler<VideoFrameData> VideoFrameDataChanged;
        public event EventHandler<bool> IsPlayingChanged;
        public event EventHandler PlayEnded;

        public VidVideoPlayer(string path)
         {
             _stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

            if (ReadString() != Header)
            {
                // The stream is closed before throwing because the caller never gets an object to
                // dispose.
                _stream.Dispose();
                throw new InvalidDataException("Error header of cache data.");
            }

            if (ReadInt() != Version)
            {
                _stream.Dispose();
                throw new InvalidDataException("Error version of cache data.");
            }

            AlsarenProbe probe = AlsarenProbe.FromBytes(GetExtendedData());
            this.FrameRate = (int)probe.FrameRate;

            // This int is read only to move the stream past it.
            ReadInt();
            extendedData = GetExtendedData();

            _imageDataIndexes = new List<long>(ReadLongs());
            ImageCount = _imageDataIndexes.Count;

            // Integer division: 95 frames at 30 frames per second gives 3, not 3.17. A frame rate
            // of 0 throws DivideByZeroException.
            TotalTime = ImageCount / FrameRate;
         }
		 public long[] ReadLongs()
         {
             var bytes = ReadBytes();
             // Trailing bytes that do not fill a whole long are dropped: 20 bytes yield 2 offsets
             // taken from the first 16. BlockCopy uses the machine's byte order.
             var data = new long[bytes.Length / 8];
             Buffer.BlockCopy(bytes,0,data,0,data.Length * 8);
             return data;
         }
		 public void Start()
        {
            // The first Start creates the timer and plays from frame 0. After Pause the timer
            // still exists, so Start resumes from the current frame. The interval is an integer:
            // 30 frames per second gives 33 ms.
            if (_timer == null)
            {
                _currentIndex = 0;
                _timer = new  System.Timers.Timer();
                _timer.Interval = 1000 / FrameRate;
                _timer.Elapsed += OnElapsed;
                _timer.Start();
            }
            else
            {
                _timer.Start();
            }
			Logger.WriteLineInfo("VidVideoPlayer Start Player Video!");
            IsPlaying = true;
        }
        public void Pause()
        {
            _timer?.Stop();
			Logger.WriteLineInfo("VidVideoPlayer Pause Player Video!");
		}

        public void Stop()
        {
            // Does nothing until Start has created a timer. It is also called from OnElapsed while
            // _locker is held, and takes no lock itself.
            if (_timer == null) return;
            _timer.Elapsed -= OnElapsed;
            _timer.Stop();
            _timer.Dispose();
            _timer = null;
            IsPlaying = false;
			Logger.WriteLineInfo("VidVideoPlayer Stop Player Video!");
		}

        private void OnElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on thread-pool threads, so ticks can overlap when
            // decoding takes longer than the interval; the lock keeps them from reading the stream
            // and moving the index at the same time.
            lock (_locker)
            {
                try
                {
                    // At the end the timer is stopped and cleared, so a later Start plays again
                    // from the first frame.
                    if (_currentIndex >= ImageCount)
                    {
                        Stop();
                        PlayEnded?.Invoke(this, EventArgs.Empty);
                        return;
                    }
                    AlsarenImage image = AlsarenImage.FromBytes(GetImageData(_currentIndex));
                    using (var cover = SKBitmap.Decode(image.ImageData))
                    // A grayscale or row-padded frame is copied to 4 bytes per pixel without row padding.
                    using (var pixels = cover.Copy(SKImageInfo.PlatformColorType))
                    {
						// Example: a 640 by 480 frame gives 1,228,800 bytes.
						var bytes = new byte[cover.Width * cover.Height * 4];
                        Marshal.Copy(pixels.GetPixels(), bytes, 0, bytes.Length);
                        VideoFrameDataChanged?.Invoke(this, new VideoFrameData(cover.Width, cover.Height, bytes, null));
                    }
                    _currentIndex++;
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"VidVideoPlayer Play video error:{ex}");
                    // A frame that cannot be read or decoded is skipped, so playback goes on.
                    _currentIndex++;
                }
            }
        }


		public byte[] GetImageData(int index)
        {
            try
            {
                // An index outside the table, an offset of 0, or any failure while seeking or
                // reading returns null instead of throwing.
                if (index > _imageDataIndexes.Count - 1 || index < 0)
                    return null;
                if (_imageDataIndexes[index] == 0)
                    return null;
                var p = _imageDataIndexes[index];
				 // Moves the stream position that the header, block and frame reads of this object
				 // also use.
				 _stream.Position = p;
				 return ReadBytes();
            }
            catch
            {
            }
            return null;
        }
         public byte[] ReadBytes()
         {
             // Reads an int length and then that many bytes; ReadLength checks the length against
             // the bytes left in the stream.
             int length = ReadLength();
             byte[] bytes = new byte[length];
             _stream.Read(bytes, 0, length);
             return bytes;
         }
         private string ReadString()
         {
             int length = ReadLength();
             byte[] bytes = new byte[length];
             _stream.Read(bytes, 0, length);
             // Encoding.Unicode decodes the bytes as UTF-16 little endian.
             return Encoding.Unicode.GetString(bytes, 0, length);
         }

         private int ReadInt()
         {
             byte[] bytes = new byte[4];
             _stream.Read(bytes, 0, 4);
             return BitConverter.ToInt32(bytes, 0);
         }

         private int ReadLength()
         {
             int length = ReadInt();
             // Example: at position 100 in a 150-byte file, any length from 0 to 50 passes.
             if (length < 0 || length > _stream.Length - _stream.Position)
                 throw new InvalidDataException("Error length of cache data.");
             return length;
         }
        
         private byte[] GetExtendedData()
         {
             // Repeats the ReadLength check inline, under its own lock.
             lock (_insertLocker)
             {
                 var len = ReadInt();                
                if (len < 0 || len > _stream.Length - _stream.Position)
                    throw new InvalidDataException("Error length of cache data.");
                byte[] value = new byte[len];
                 _stream.Read(value, 0, len);
                 return value;
             }
         }
        public void Dispose()
        {
            // The timer is stopped and released before the stream it reads from is closed.
            Stop();
            _stream?.Dispose();
        }

		/// <summary>
		/// The frame at the current play position.
		/// </summary>
		public byte[] GetCurrentData()
		{
			// Each tick advances _currentIndex after raising its frame. Between ticks this returns
			// the frame the next tick will show, and null once playback has passed the last frame.
			return GetImageData(_currentIndex);
		}

		public byte[] GetImageData()
		{
			return null;
		}
    }
}
