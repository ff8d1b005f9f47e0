/*
 * Holds the IP address typed for a TCP/IP printer, with Port mirroring it, plus an error message
 * key. The wizard calls Reset before showing this page and Validate before moving on to the
 * search.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class PrinterTCPIPViewModel : ViewModel
    {
        private string _ipAddress;
        private string _port;
        private string _errMsg;

        public string IPAddress
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                if (_ipAddress != value)
                {
                    _ipAddress = value;
                    // Any new address overwrites Port with the same text, and GetPrinterPort in
                    // the wizard reads that Port.
                    Port = _ipAddress;
                    OnPropertyChanged(() => IPAddress);
                }
            }
        }

        public string Port
        {
            get
            {
                return _port;
            }
            set
            {
                if (_port != value)
                {
                    _port = value;
                    OnPropertyChanged(() => Port);
                }
            }
        }

        public string ErrorMsg
        {
            get
            {
                return _errMsg;
            }

            set
            {
                if (_errMsg != value)
                {
                    _errMsg = value;
                    OnPropertyChanged(() => ErrorMsg);
                }
            }
        }

        public PrinterTCPIPViewModel()
        {
            Description = "EnterTCPIPKey";
        }

        /// <summary>
        /// Clearing IPAddress already empties Port through its setter, so the following Port
        /// assignment raises no second change.
        /// </summary>
        public void Reset()
        {
            ErrorMsg = string.Empty;
            IPAddress = string.Empty;
            Port = string.Empty;
        }

        public bool Validate()
        {
            // An empty address fails before Validator.IsIPAddress is called. A failure sets the
            // error key and returns false, which keeps the wizard on this page.
            if (string.IsNullOrEmpty(IPAddress) || !Validator.IsIPAddress(IPAddress))
            {
                ErrorMsg = "InvalidIPAddress";
                return false;
            }
            return true;
        }
    }
}
