/*
 * Splits a 4-byte-per-pixel frame into a terminal region and a camera region held in reusable
 * buffers.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class TerminalLiveDataBytes
    {
        public byte[] TerminalData => _terminalData;
        private byte[] _terminalData;
        public byte[] CameraData => _cameraData;
     
        private byte[] _cameraData;

        public object TempBitmap { get; set; }

        /// <summary>
        /// Source rows are realWidth pixels wide; the first terminalHeight rows are cropped to
        /// terminalWidth into TerminalData, and what follows is copied to CameraData. Buffers are
        /// reallocated only when the requested size changes.
        /// </summary>
        public void Update(
            byte[] source,
            int terminalBytes, int cameraBytes,
            int terminalWidth, int terminalHeight,
            int realWidth)
        {
            if (_terminalData == null)
            {
                _terminalData = new byte[terminalBytes];
            }
            else if(terminalBytes != _terminalData.Length)
            {
                System.Array.Resize(ref _terminalData,terminalBytes);
            }

            // Example: realWidth 2000 and terminalWidth 1920 copy 7680 bytes per row from offset
            // row*8000 to row*7680.
            Parallel.For(0, terminalHeight,row =>
            {
                System.Array.Copy(source, row * realWidth * 4, _terminalData, row * terminalWidth * 4, terminalWidth * 4);
            });

            if (_cameraData == null)
            {
                _cameraData = new byte[cameraBytes];
            }
            else if(cameraBytes != _cameraData.Length)
            {
                Array.Resize(ref _cameraData, cameraBytes);
            }

            // Sources wider than 1920 copy 160 rows of 7680 bytes (1920 pixels) each, dropping the
            // extra width; otherwise cameraBytes are copied contiguously.
            if (realWidth > 1920)
            {
                Parallel.For(0, 160, row =>
                {
                    Array.Copy(source, terminalHeight * realWidth * 4 + row * realWidth * 4, _cameraData, row * 1920 * 4, 7680);
                });
            }
            else
            {
                Array.Copy(source, realWidth * terminalHeight * 4, _cameraData, 0, cameraBytes);
            }

        }

        /// <summary>
        /// Runs on the finalizer thread and disposes TempBitmap through the platform manager.
        /// </summary>
        ~TerminalLiveDataBytes()
        {
            AppManager.Instance.GetManager<IPlatformManager>().DisposeBitmap(TempBitmap);
        }
    }
}
