using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Timers;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Helpers
{
    /// <summary>
    /// Plays back a file written by VideoRecorder: header string, frame rate, width, height, frame
    /// count, then one length-prefixed image per frame.
    /// </summary>
    public class VideoPlayer
    {
        private Stream _stream;
        private AlsarenStreamReader _reader;

        private const string Header = "FENRITOR Video";
        private Timer _timer;
        private bool _isPlaying;
        private long _basePosition;
        /// <summary>
        /// Gets or sets the frame rate.
        /// </summary>
        /// <value>
        /// The frame rate.
        /// </value>
        public int FrameRate { get; set; }
        /// <summary>
        /// Gets or sets the count of image.
        /// </summary>
        /// <value>
        /// The count of image.
        /// </value>
        public int ImageCount { get; set; }

        public float TotalTime { get; }

        /// <summary>
        /// 视频每帧数据改变事件
        /// </summary>
        public event EventHandler<VideoFrameData> VideoFrameDataChanged;
        /// <summary>
        /// 播放状态改变
        /// </summary>
        public event EventHandler<bool> IsPlayingChanged;
        /// <summary>
        /// 播放完毕事件
        /// </summary>
        public event EventHandler PlayEnded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is playing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is playing; otherwise, <c>false</c>.
        /// </value>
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
        private int _width = 0;
        private int _height = 0;

        private object _locker = new object();
        private int _currentIndex = 0;

        private MemoryStream _memoryStream = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoPlayer"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <exception cref="System.IO.InvalidDataException">File is not a correct file.</exception>
        public VideoPlayer(string path)
        {

            _stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            _reader = new AlsarenStreamReader(_stream);

            string header = _reader.ReadString();
            if (header != Header)
            {
                _stream.Dispose();
                throw new InvalidDataException("File is not a correct file.");
            }
            FrameRate = _reader.ReadInt();
            _width = _reader.ReadInt();
            _height = _reader.ReadInt();
            ImageCount = _reader.ReadInt();
            // A zero frame rate in the file gives an infinite or NaN total here and makes Start
            // divide by zero.
            TotalTime = (float)ImageCount / FrameRate;
            _basePosition = _stream.Position;
            _memoryStream = new MemoryStream();
        }
        /// <summary>
        /// 开始播放
        /// </summary>
        public void Start()
        {
            // A paused timer resumes from the current frame; only a new timer resets the index to
            // zero.
            if (_timer != null)
            {
                _timer.Start();
            }
            else
            {
                _currentIndex = 0;
                _stream.Position = _basePosition;
                _timer = new Timer();
                // Integer division: at 30 fps the interval is 33 ms, so playback runs a little
                // faster than the recorded rate.
                _timer.Interval = 1000 / FrameRate;
                _timer.Elapsed += OnElapsed;
                _timer.Start();
            }
            this.IsPlaying = true;
        }
        /// <summary>
        /// 暂停播放
        /// </summary>
        public void Pause()
        {
            _timer?.Stop();
        }
        /// <summary>
        /// 停止播放
        /// </summary>
        public void Stop()
        {
            if (_timer != null)
            {
                _timer.Elapsed -= OnElapsed;
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
                // Sets the field directly, so IsPlayingChanged is not raised on stop.
                _isPlaying = false;
            }
        }

        /// <summary>
        /// 移动到指定的暂停帧
        /// </summary>
        public void Move(int index) {
            // Leaves the timer alone if Start has not been called, because the timer is null.
            _timer?.Stop();
            // Under the timer's lock, so a tick that is still running does not read meanwhile.
            lock (_locker)
            {
                _currentIndex = index;
                // Skips the length-prefixed frames before the index, since stored frames differ in
                // size.
                _stream.Position = _basePosition;
                for (int i = 0; i < index; i++)
                {
                    _reader.ReadBytes();
                }
            }
            _timer?.Start();
        }

        #region IDisposable members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Stop();
            _stream?.Dispose();
            if (_memoryStream != null)
            {
                _memoryStream.Close();
                _memoryStream.Dispose();
                _memoryStream = null;
            }
        }
        #endregion 

        #region Private member

        /// <summary>
        /// Called when [elapsed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs" /> instance containing the event data.</param>
        private void OnElapsed(object sender, ElapsedEventArgs e)
        {
            // Keeps timer ticks from reading the stream at the same time, since Elapsed can fire
            // on several pool threads.
            lock(_locker)
            {
            try
            {
                // At the end the timer is stopped and cleared, so a later Start plays again from
                // the first frame.
                if (_currentIndex >= ImageCount)
                {
                    Stop();
                    this.PlayEnded?.Invoke(this, EventArgs.Empty);
                    return;
                }
                byte[] sourceData = _reader.ReadBytes();
                // The buffer is reused, and a smaller frame leaves old trailing bytes after it;
                // the decoder reads the image from its own header.
                _memoryStream.Position = 0;
                _memoryStream.Write(sourceData, 0, sourceData.Length);
                using (var bitmap = new Bitmap(_memoryStream))
                {
                // Four bytes per pixel to match Format32bppArgb, e.g. 640×480 gives 1 228 800
                // bytes.
                byte[] rgbData = new byte[_width * _height * 4];

                BitmapData VBitmapData = bitmap.LockBits(new Rectangle(0, 0, _width, _height), ImageLockMode.ReadWrite,
                  PixelFormat.Format32bppArgb);
                Marshal.Copy(VBitmapData.Scan0, rgbData, 0, rgbData.Length);
                bitmap.UnlockBits(VBitmapData);

                this.VideoFrameDataChanged?.Invoke(this, new VideoFrameData(_width, _height, rgbData, null));

                // The index advances after a frame decodes; a failed frame is logged and still
                // counted, since its bytes are consumed.
                _currentIndex++;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Play video error:{ex}");
                _currentIndex++;
            }
            }

        }

        public byte[] GetCurrentData()
        {
            try
            {
                // Reads the next frame from the shared reader and advances the stream.
                return _reader.ReadBytes();
            }catch (Exception ex)
            {
                Logger.WriteLineError($"Get image error:{ex}");
            }
            return new byte[0];
        }

        #endregion
    }
}
