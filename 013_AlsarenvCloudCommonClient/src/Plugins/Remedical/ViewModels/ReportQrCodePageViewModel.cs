/*
 * Holds the QR code image bytes for the report QR code preview page and notifies the view when
 * they are replaced.
 */
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    using Alsaren.IUS.Common.Client.Interfaces;
    using Alsaren.IUS.Common.Client.ViewModels;
    using Alsaren.vCloud.Common.Client.Common.Utilities;

    /// <summary>
    /// Report二维码预览界面ViewModel
    /// </summary>
    public class ReportQrCodePageViewModel : BasePageViewModel, IReportQrCodePageViewModel
    {
        /// <summary>
        /// 二维码数据
        /// </summary>
        private byte[] _qrCodeData;
        public byte[] QrCodeData
        {
            get => _qrCodeData;
            // The != check compares array references. Assigning a new array raises a notification,
            // but changing the contents of the same array raises none.
            set
            {
                if (_qrCodeData != value)
                {
                    _qrCodeData = value;
                    this.OnPropertyChanged(nameof(QrCodeData));
                }
            }
        }

        public ReportQrCodePageViewModel(byte[] qrData)
        {
            QrCodeData = qrData;
        }
    }
}
