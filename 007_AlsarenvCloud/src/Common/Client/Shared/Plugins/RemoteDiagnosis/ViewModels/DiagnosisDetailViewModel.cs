/*
 * Hosts the tabs of a diagnosis detail view. The reports tab is created and added first in every
 * case. The local images and videos tabs are created and added after it only when the constructor
 * is asked to load them, and RemoveImageTab and RemoveVideoTab can later take them out of
 * TabItems.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public class DiagnosisDetailViewModel : TabControlViewModel
    {
        private readonly ConsultationReportsTabItemViewModel _reportsTabItemViewModel;
        private bool _isFinished;
        private LocalDiagnosisImagesViewModel _localDiagnosisImagesViewModel;
        private LocalDiagnosisVideosViewModel _localDiagnosisVideosViewModel;

        public LocalDiagnosisImagesViewModel LocalDiagnosisImagesViewModel => _localDiagnosisImagesViewModel;

        public LocalDiagnosisVideosViewModel LocalDiagnosisVideosViewModel => _localDiagnosisVideosViewModel;

        public ConsultationReportsTabItemViewModel ReportsTabItemViewModel => _reportsTabItemViewModel;

        /// <summary>
        /// With isLoadImageVideo false, both the image and the video properties return null.
        /// </summary>
        public DiagnosisDetailViewModel(bool isLoadImageVideo = true)
        {
            _reportsTabItemViewModel = new ConsultationReportsTabItemViewModel();
            TabItems.Add(_reportsTabItemViewModel);
            if (isLoadImageVideo)
            {
                _localDiagnosisImagesViewModel = new LocalDiagnosisImagesViewModel();
                _localDiagnosisVideosViewModel = new LocalDiagnosisVideosViewModel();
                TabItems.Add(_localDiagnosisImagesViewModel);
                TabItems.Add(_localDiagnosisVideosViewModel);
            }
        }

        /// <summary>
        /// Does nothing when the tab was never created. After removal the field is kept, so
        /// LocalDiagnosisImagesViewModel still returns the removed tab, and RemoveVideoTab behaves
        /// the same way for videos.
        /// </summary>
        public void RemoveImageTab()
        {
            if (_localDiagnosisImagesViewModel != null)
            {
                TabItems.Remove(_localDiagnosisImagesViewModel);
            }
        }

        public void RemoveVideoTab()
        {
            if (_localDiagnosisVideosViewModel != null)
            {
                TabItems.Remove(_localDiagnosisVideosViewModel);
            }
        }
    }
}
