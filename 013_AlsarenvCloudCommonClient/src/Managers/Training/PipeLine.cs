/*
 * Receives fixed-size messages on a background thread over an inbound named pipe that allows one
 * instance, and raises each read as an event. ImageDataPipeLine turns each message into a video
 * frame sized width*height*4. Start creates the server and the thread, and the thread waits for
 * one client and reads until it disconnects or Stop runs. Dispose calls Stop, then waits up to
 * three seconds for the thread to signal that it has ended.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Push.Configuration;
using System;
using System.IO.Pipes;
using System.Threading;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class ImageDataPipeLine : PipeLine
    {
		private int _width;
		private int _height;
		/// <summary>
		/// Guards width and height together, so the receive thread never pairs the width of one
		/// size with the height of another.
		/// </summary>
		private readonly object _sizeLock = new object();

        public event EventHandler<VideoFrameData> ImageDataReceived;

        /// <summary>
        /// The base buffer holds 4 bytes per pixel. For example, 640x480 gives 1,228,800 bytes.
        /// </summary>
        public ImageDataPipeLine(string pipeName,int width,int height) : base(pipeName, width * height * 4)
        {
            _width = width;
			_height = height;
		}
        
        protected override void OnDataReceived(byte[] data)
        { 
            int width, height;
            lock (_sizeLock)
            {
                width = _width;
                height = _height;
            }
            // A buffer read before a size change does not match the new dimensions and is skipped.
            if (data.Length != width * height * 4)
            {
                return;
            }
            ImageDataReceived?.Invoke(this, new VideoFrameData(width, height, data));
        }

        /// <summary>
        /// Updates both dimensions under the lock and passes the new byte length to the base. The
        /// receive thread resizes its buffer before the next read.
        /// </summary>
        public void Resize(int width,int height)
        {
			lock (_sizeLock)
			{
			if (_width != width || _height != height)
			{
				_width = width;
				_height = height;
                Resize(width * height * 4);
            }
			}
        }
    }

    public class PipeLine : IDisposable
    {
        private NamedPipeServerStream _server;
        private Thread _receivedThread;
        private bool _isPushing;
        /// <summary>
        /// The same array is reused for every read and passed to the handlers.
        /// </summary>
        private byte[] _receiveData;
        private int _receiveDataLen;
        /// <summary>
        /// Set when the receive thread exits, or by Stop when no server exists, so that Dispose has
        /// something to wait on.
        /// </summary>
        private AutoResetEvent _autoResetEvent = new AutoResetEvent(false);

        public event EventHandler<byte[]> DataReceived;

        public string PipeName { get; set; }

        public PipeLine(string pipeName, int dataLen)
        {
            PipeName = pipeName;
            _receiveDataLen = dataLen;
            _receiveData = new byte[_receiveDataLen];
        }

        public void Start()
        {
            try
            {
                if (_server == null)
                {
                    Logger.WriteLineInfo("Start Pipe Server " + PipeName + " Begin");
                    _isPushing = true;
                    
                    // Allows at most one server instance, inbound only, in message mode.
                    _server = new NamedPipeServerStream(PipeName, PipeDirection.In, 1,
                       PipeTransmissionMode.Message, PipeOptions.WriteThrough);
                    
                    _receivedThread = new Thread(ReceiveCommandThreadPrc);
                    _receivedThread.IsBackground = true;
                    _receivedThread.Start();
                    Logger.WriteLineInfo("Start Pipe Server " + PipeName + " Success");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start Pipe Server Error:{ex}");
            }
        }

        public void Stop()
        {
            try
            {
                if (_server != null)
                {
                    Logger.WriteLineInfo("Stop Pipe Server " + PipeName);
                    _isPushing = false;
                    if (_server.IsConnected)
                    {
                        _server.Disconnect();
                    }
                    _server.Close();
                    _server.Dispose();
                    _server = null;
                    Logger.WriteLineInfo("Stop Pipe Server " + PipeName + " Success");
                }
                else
                {
                    _autoResetEvent.Set();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Stop Pipe Server Error:{ex}");
            }

        }

        public void Resize(int size)
        {
            if (_receiveDataLen != size)
            {
                _receiveDataLen = size;
            }
        }

        private void ReceiveCommandThreadPrc()
        {
            try
            {
                Logger.WriteLineInfo("Start Receive Thread");
                _server?.WaitForConnection();
                Logger.WriteLineInfo("Connected Data Pipe:" + PipeName);
                while (_server != null && _server.IsConnected && _isPushing)
                {
                    // A length of zero pauses reading, polling once a second until Resize supplies
                    // a size.
                    if (_receiveDataLen == 0)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    // The buffer is resized on this thread, so a size set through Resize takes
                    // effect at the next read.
                    if (_receiveData.Length != _receiveDataLen)
                    {
                        Array.Resize(ref _receiveData,_receiveDataLen);
                    }

                    // Any non-zero read passes the full buffer on to OnDataReceived.
                    if (_server.Read(_receiveData, 0, _receiveDataLen) > 0)
                    {
                        OnDataReceived(_receiveData);
                    }
                    Thread.Sleep(1);
                }

                Logger.WriteLineInfo("DisConnected Data Pipe:" + PipeName);

            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ReceiveCommandThreadPrc Error:{ex}");
            }
            finally
            {
                // Signals on every exit path, including an exception, so the wait in Dispose can
                // end before its timeout.
                _autoResetEvent.Set();
            }
        }

        protected virtual void OnDataReceived(byte[] data)
        {
            DataReceived?.Invoke(this, data);
        }

        public void Dispose()
        {
            Stop();
            // If the thread has not signalled within 3000 ms, it is aborted and the reference is
            // dropped.
            if (!_autoResetEvent.WaitOne(3000))
            {
                try
                {
                    Logger.WriteLineInfo("Force Stop Pipe Server :" + PipeName);
                    _receivedThread.Abort();
                    _receivedThread = null;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
