/*
 * Plays back a frame file in the layout VideoRecorder writes: a header string, frame rate, width,
 * height and frame count, then one length-prefixed encoded image per frame. A System.Timers.Timer
 * ticks once per frame period on a pool thread. Each tick reads the next frame from the shared
 * stream, decodes it to raw 4-byte pixels and raises VideoFrameDataChanged; after the last frame
 * it raises PlayEnded. Move, GetFrameImage and the tick all move the same stream position under
 * _locker, so seeking or grabbing a frame changes where playback continues.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Timers;
using SkiaSharp;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;
using Timer = System.Timers.Timer;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    public class VideoPlayer : IIVideoPlayer, IDisposable
    {
        /// <summary>
        /// VideoFrameDataChanged event
        /// </summary>
        public event EventHandler<VideoFrameData> VideoFrameDataChanged;

        /// <summary>
        /// IsPlaying Changed event
        /// </summary>
        public event EventHandler<bool> IsPlayingChanged;

        public event EventHandler PlayEnded;

        private Stream _stream;
        private AlsarenStreamReader _reader;
        private const string Header = "FENRITOR Video";
        private int _width;
        private int _height;
        private Timer _timer;
        private int _currentIndex;
        private bool _isPlaying;
        /// <summary>
        /// Stream offset of the first frame, just after the header; every seek restarts from here.
        /// </summary>
        private long _basePosition;
        /// <summary>
        /// Encoded bytes of the frame the last tick read; null until a tick has run.
        /// </summary>
        private byte[] _imageData;
        private object _locker = new object();
        
        public bool IsPlaying
        {
            get { return _isPlaying; }
            set
            {
                if (_isPlaying != value)
                {
                    _isPlaying = value;
                    IsPlayingChanged?.Invoke(this, _isPlaying);
                }
            }
        }

        public int FrameRate { get; set; }

        public int ImageCount { get; set; }

        public float TotalTime { get; }

        public VideoPlayer(string path)
        {
            // FileShare.ReadWrite lets other handles read and write the file while it is open
            // here.
            _stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            _reader = new AlsarenStreamReader(_stream);
            var header = _reader.ReadString();
            // A wrong header disposes the stream before throwing, so a failed constructor leaves
            // no open file.
            if (header != Header)
            {
                _stream.Dispose();
                throw new InvalidDataException("File is not a correct file.");
            }
            FrameRate = _reader.ReadInt();
            _width = _reader.ReadInt();
            _height = _reader.ReadInt();
            ImageCount = _reader.ReadInt();
            TotalTime = ImageCount / FrameRate;
            _basePosition = _stream.Position;
        }

        public void Start()
        {
            // An existing timer is only paused, so Start resumes at the current frame; otherwise
            // playback begins at frame 0.
            if (_timer != null)
            {
                _timer.Start();
            }
            else
            {
                _currentIndex = 0;
                _stream.Position = _basePosition;
                _timer = new Timer();
                // Frame period in whole milliseconds; for example, 25 fps gives 1000 / 25 = 40 ms.
                _timer.Interval = 1000 / FrameRate;
                _timer.Elapsed += OnElapsed;
                _timer.Start();
            }

            IsPlaying = true;
        }

        public void Pause()
        {
            _timer?.Stop();
        }

        /// <summary>
        /// Drops the timer, so the next Start rebuilds it and plays from frame 0.
        /// </summary>
        public void Stop()
        {
            if (_timer != null)
            {
                _timer.Elapsed -= OnElapsed;
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
                _isPlaying = false;
            }
        }

        /// <summary>
        /// Leaves the timer alone if playback was never started.
        /// </summary>
        public void Move(int index)
        {
            _timer?.Stop();
            // Under the timer's lock, so a tick that is still running does not read meanwhile.
            lock (_locker)
            {
                _currentIndex = index;
                SeekFrame(index);
            }
            // Restarts any existing timer, so a Move while paused also resumes playback.
            _timer?.Start();
        }

        /// <summary>
        /// Skips the length-prefixed frames before the index, since stored frames differ in size.
        /// </summary>
        private void SeekFrame(int index)
        {
            _stream.Position = _basePosition;
            for (int i = 0; i < index; i++)
            {
                _reader.ReadBytes();
            }
        }

        public void Dispose()
        {
            Stop();
            _stream?.Dispose();
        }

        private void OnElapsed(object sender, ElapsedEventArgs e)
        {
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
                    var data = _reader.ReadBytes();
                    _imageData = data;
                    using (var img = SKBitmap.Decode(data))
                    {
                        // Raw buffer of width × height × 4 bytes, filled from the decoded bitmap's
                        // pixels; for example, 640 × 480 gives 1,228,800 bytes.
                        var destData = new byte[_width * _height * 4];
                        Marshal.Copy(img.GetPixels(), destData, 0, destData.Length);
                        VideoFrameDataChanged?.Invoke(this, new VideoFrameData(_width, _height, destData));
                        _currentIndex++;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Play video error:{ex}");
                    // A failed frame is still counted, since its bytes are consumed.
                    _currentIndex++;
                }
            }
        }

        /// <summary>
        /// Reads the frame at the current stream position without taking _locker and advances past
        /// it. It returns an empty array if the read fails.
        /// </summary>
        public byte[] GetCurrentData()
        {
            try
            {
                return _reader.ReadBytes();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get image error:{ex}");
            }

            return new byte[0];
        }

        public byte[] GetImageData()
        {
            return _imageData;
        }

        /// <summary>
        /// Moves the shared stream position, so playback continues from after this frame. Reads under
        /// the timer's lock, so a playing tick does not read the stream meanwhile.
        /// </summary>
        public byte[] GetFrameImage(int index)
        {
            try
            {
                lock (_locker)
                {
                    SeekFrame(index);
                    var data = _reader.ReadBytes();
                    if (data.Length != 0)
                    {
                        using (var img = SKBitmap.Decode(data))
                        {
                            // Re-encoded as JPEG at quality 100; an empty stored frame falls
                            // through to the empty result.
                            return img.Encode(SKEncodedImageFormat.Jpeg, 100).ToArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetFrameImage Error:{ex}");
            }

            return new byte[0];
        }
    }
}
