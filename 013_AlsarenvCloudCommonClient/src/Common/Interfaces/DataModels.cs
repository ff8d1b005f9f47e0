/*
 * Holds the two parts of a live video frame, terminal and camera, as byte buffers that are reused
 * across frames, plus a type that pairs their bitmap forms. Update copies both parts out of one
 * combined source buffer. It only reallocates a buffer when the requested size differs from its
 * current length.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public class LiveDataBytes
    {
        private byte[] _terminalData;

        private byte[] _cameraData;

        public byte[] TerminalData { get { return _terminalData; } set { _terminalData = value; } }

        public byte[] CameraData { get { return _cameraData; } set { _cameraData = value; } }

        public object TempBitmap { get; set; }

        public LiveDataBytes()
        {
        }

        /// <summary>
        /// When the object is collected, TempBitmap is handed to the platform manager's
        /// DisposeBitmap.
        /// </summary>
        ~LiveDataBytes()
        {
            Managers.AppManager.Instance.GetManager<IPlatformManager>().DisposeBitmap(TempBitmap);
        }

        /// <summary>
        /// The source holds terminalHeight rows of realWidth units at four bytes each, followed by
        /// the camera bytes. Example: with realWidth 1000, terminalWidth 800 and terminalHeight
        /// 600, row 5 copies 3200 bytes from offset 20000 to offset 16000, and camera data starts
        /// at offset 2400000.
        /// </summary>
        public void Update(byte[] source, int terminalBytes, int cameraBytes, int terminalWidth, int terminalHeight, int realWidth)
        {
            if (_terminalData == null)
            {
                _terminalData = new byte[terminalBytes];
            }
            else if (terminalBytes != _terminalData.Length)
            {
                Array.Resize(ref _terminalData, terminalBytes);
            }

            // Rows are copied in parallel, and each row writes its own destination range, so the
            // copies never overlap.
            System.Threading.Tasks.Parallel.For(0, terminalHeight, row =>
            {
                Array.Copy(source, row * realWidth * 4, _terminalData, row * terminalWidth * 4, terminalWidth * 4);
            });

            if (_cameraData == null)
            {
                _cameraData = new byte[cameraBytes];
            }
            else if (cameraBytes != _cameraData.Length)
            {
                Array.Resize(ref _cameraData, cameraBytes);
            }

            Array.Copy(source, realWidth * terminalHeight * 4, _cameraData, 0, cameraBytes);
        }
    }

    public class LiveBitmaps
    {
        public object TerminalBitmap { get; }

        public object CameraBitmap { get; }

        public LiveBitmaps(object terminalBitmap, object cameraBitmap)
        {
            TerminalBitmap = terminalBitmap;
            CameraBitmap = cameraBitmap;
        }
    }
}
