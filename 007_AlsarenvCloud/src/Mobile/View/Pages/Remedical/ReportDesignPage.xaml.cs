/*
 * Shows the report editor's selected exam images and keeps their selection in step with the view
 * model. When the bound view model signals that report initialisation has finished, and on each
 * later appearance, the page gathers the selected local images and wraps each selected remote exam
 * data in an image view model. It then hands the combined list to ImagesView. Toggling a wrapper
 * writes the new state back to the matching exam data. Subscriptions on the wrappers are dropped
 * when the page disappears, and the keyboard mode is switched between resize and pan while the
 * page is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportDesignPage
    {
        #region Fields

        /// <summary>
        /// Wrappers built for selected remote exam data; each one is subscribed to
        /// OnSelectedChanged until the page disappears.
        /// </summary>
        private readonly List<ExamImageViewModel> _remoteImages = new List<ExamImageViewModel>();
        private List<ExamDataViewModel> _remoteExamDatas;
        private NewReportEditorPageViewModel _viewModel;

        #endregion

        #region Construction

        public ReportDesignPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides

        private bool _isInit = true;
        /// <summary>
        /// Alternates between attaching and detaching: with no held view model it takes the current
        /// context if it is a NewReportEditorPageViewModel. With one held, it unsubscribes and
        /// clears it without reading the new context.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (_viewModel == null)
            {
                _viewModel = BindingContext as NewReportEditorPageViewModel;
                if (_viewModel != null)
                {
                    _viewModel.ReportInitFinished += OnReportedInitFinished;
                }
            }
            else
            {
                _viewModel.ReportInitFinished -= OnReportedInitFinished;
                _viewModel = null;
            }
        }

        private void OnReportedInitFinished(object sender, EventArgs e)
        {
            SetSelectedImages();
        }

        private void SetSelectedImages()
        {
            if (_viewModel != null)
            {
                var examImages = new List<ExamImageViewModel>();

                // Local images are passed on directly, so only the remote ones need wrappers.
                var localExamImages = _viewModel.ImagesSection?.LocalImages?.Images?.Where(examImage => examImage.IsSelected).ToList();
                if (localExamImages != null && localExamImages.Any())
                {
                    examImages.AddRange(localExamImages);
                }

                _remoteExamDatas = _viewModel.ImagesSection?.RemoteImages?.Groups.SelectMany(g => g.ExamDatas).Where(d => d.IsSelected).ToList();
                if (_remoteExamDatas != null && _remoteExamDatas.Any())
                {
                    // Cleared only when some remote data is selected; otherwise the earlier
                    // wrappers stay in the list but are not shown.
                    _remoteImages.Clear();

                    foreach (var examData in _remoteExamDatas)
                    {
                        // The exam data Id becomes the wrapper Name, which OnSelectedChanged later
                        // uses to find the source item.
                        var examImage = new ExamImageViewModel
                        {
                            Name = examData.Id,
                            ImageBytes = examData.PreviewImageBytes,
                            IsSelected = examData.IsSelected
                        };
                        examImage.SelectedChanged += OnSelectedChanged;
                        _remoteImages.Add(examImage);
                    }

                    examImages.AddRange(_remoteImages);
                }

                ImagesView.UpdateImages(examImages);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustResize);

            // The first appearance is skipped because ReportInitFinished triggers the first load.
            if (!_isInit)
            {
                SetSelectedImages();
            }
            _isInit = false;
        }

        private void OnSelectedChanged(object sender, bool e)
        {
            if (sender is ExamImageViewModel examImage && _remoteExamDatas != null)
            {
                var name = examImage.Name;
                // Matches by Id and takes the first hit; with duplicate Ids only the first exam
                // data is updated.
                var examData = _remoteExamDatas.FirstOrDefault(c => c.Id == name);
                if (examData != null)
                {
                    examData.IsSelected = e;
                }
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustPan);

            // Wrappers are subscribed again only when SetSelectedImages rebuilds them on the next
            // appearance.
            foreach (var remoteImage in _remoteImages)
            {
                remoteImage.SelectedChanged -= OnSelectedChanged;
            }
        }

        protected override async void OnClosedRequest(object sender, EventArgs e)
        {
            if (BindingContext is NewReportEditorPageViewModel viewModel)
            {
                // A Custom result clears every page rather than closing this one; any other
                // binding context leaves the request unhandled.
                if (viewModel.Result == ModalPageResult.Custom)
                {
                    await ClearAllPages();
                }
                else
                {
                    base.OnClosedRequest(sender, e);
                }
            }
        }

        #endregion
    }
}
