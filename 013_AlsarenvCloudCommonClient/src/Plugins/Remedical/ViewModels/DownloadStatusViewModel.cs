using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// Download state shown on the remedical tab (RemedicalTabViewModel only creates it):
    /// whether a download runs, its progress in percent and a text.
    /// </summary>
    public class DownloadStatusViewModel : ViewModel
    {
        private bool _isDownloading;
        private int _progress;
        private string _statusText;

        public bool IsDownloading
        {
            get => _isDownloading;
            set { if (_isDownloading != value) { _isDownloading = value; OnPropertyChanged(() => IsDownloading); } }
        }

        /// <summary>0..100.</summary>
        public int Progress
        {
            get => _progress;
            set
            {
                var v = value < 0 ? 0 : value > 100 ? 100 : value;
                if (_progress != v) { _progress = v; OnPropertyChanged(() => Progress); }
            }
        }

        public string StatusText
        {
            get => _statusText;
            set { if (_statusText != value) { _statusText = value; OnPropertyChanged(() => StatusText); } }
        }

        /// <summary>Back to idle.</summary>
        public void Reset()
        {
            IsDownloading = false;
            Progress = 0;
            StatusText = string.Empty;
        }
    }
}
