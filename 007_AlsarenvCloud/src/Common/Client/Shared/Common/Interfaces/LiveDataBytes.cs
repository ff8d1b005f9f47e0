/*
 * Holds raw terminal and camera bytes plus a temporary bitmap. When the object is finalized,
 * TempBitmap is passed to the platform manager's DisposeBitmap, even if it is null.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public class LiveDataBytes
    {
        public byte[] TerminalData { get; set; }

        public byte[] CameraData { get; set; }

        public object TempBitmap { get; set; }

        public LiveDataBytes()
        {

        }

        ~LiveDataBytes()
        {
            IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.DisposeBitmap(TempBitmap);
        }
    }
}
