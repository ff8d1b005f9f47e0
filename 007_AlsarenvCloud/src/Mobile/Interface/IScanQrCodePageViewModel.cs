using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Mobile.Interface.ViewModel
{
    /// <summary>
    /// The page key of the QR code scanner (ScanQrCodePageViewModel).
    /// </summary>
    public interface IScanQrCodePageViewModel : IPageViewModel
    {
        void FinishScanQrCode(string content);
    }

    /// <summary>
    /// What the scanner accepts: any known code (Auto), only a friend's or only a terminal's.
    /// </summary>
    public enum ScanMode
    {
        Auto,
        ScanFriend,
        ScanTerminal
    }
}
