/*
 * Groups an images tab and a videos tab for a consultation report and gives one report field to
 * both, so their selections refer to the same value.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class ConsultationReportImagesTabControlViewModel : TabControlViewModel
    {
        public ConsultationImagesTabItemViewModel ImagesTabItemViewModel { get; }

        public ConsultationVideosTabItemViewModel VideosTabItemViewModel { get; }

        private bool _isShowVideoTab = true;

        public bool IsShowVideoTab
        {
            get => _isShowVideoTab;
            set
            {
                if (_isShowVideoTab != value)
                {
                    _isShowVideoTab = value;
                    OnPropertyChanged(() => IsShowVideoTab);
                }
            }
        }

        public ConsultationReportImagesTabControlViewModel(bool isReportEditor = false)
        {
            ImagesTabItemViewModel = new ConsultationImagesTabItemViewModel();
            VideosTabItemViewModel = new ConsultationVideosTabItemViewModel();
            TabItems.Add(ImagesTabItemViewModel);
            TabItems.Add(VideosTabItemViewModel);
            // Both tabs are always created and added. In report editor mode, only this flag
            // changes, and it hides the video tab.
            IsShowVideoTab = !isReportEditor;
        }

        /// <summary>
        /// Both tabs get the same element value, so image tiles and video tiles read and write one
        /// field.
        /// </summary>
        public void UpdateSelectedStates(IElementValue elementValue)
        {
            ImagesTabItemViewModel.SetReportElementValue(elementValue);
            VideosTabItemViewModel.SetReportElementValue(elementValue);
        }
    }
}
