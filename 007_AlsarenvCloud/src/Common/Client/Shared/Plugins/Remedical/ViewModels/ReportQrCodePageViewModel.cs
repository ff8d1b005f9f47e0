/*
 * Holds the bytes of a QR code image for a page and raises a change notification when the array is
 * replaced.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class ReportQrCodePageViewModel : BasePageViewModel, IReportQrCodePageViewModel
    {
        private byte[] _qrCodeData;

        public byte[] QrCodeData
        {
        get => _qrCodeData;
        set
            {
                // Reference comparison: reassigning the same array, even with changed contents,
                // raises no notification.
                if (_qrCodeData != value)
                {
                    _qrCodeData = value;
                    OnPropertyChanged(nameof(QrCodeData));
                }
            }
        }

        public ReportQrCodePageViewModel(byte[] qrData)
        {
            QrCodeData = qrData;
        }
    }
}
