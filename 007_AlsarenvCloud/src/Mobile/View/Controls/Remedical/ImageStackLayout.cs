/*
 * Fills the layout with 80x80 checkable image cells each time its binding context changes to a
 * report image tab view model. Selected local images are shown as they are. Selected remote exam
 * data are wrapped in new image view models, and each wrapper's SelectedChanged event writes its
 * selection back to the exam data with the matching Id. Before new wrappers are built, handlers on
 * the previous wrappers are detached. Exceptions during a rebuild are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    public class ImageStackLayout : StackLayout
    {
        /// <summary>
        /// Wrappers built for remote exam data, kept so their handlers can be detached on the next
        /// rebuild.
        /// </summary>
        private readonly List<ExamImageViewModel> _remoteImages = new List<ExamImageViewModel>();

        /// <summary>
        /// Selected remote exam data from the last binding; OnSelectedChanged searches it by Id.
        /// </summary>
        private List<ExamDataViewModel> _remoteExamDatas;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Any other binding context leaves the current children unchanged.
            if (!(BindingContext is ReportImageTabControlViewModel reportImageTabControlViewModel)) return;
            try
            {
                var images = new List<ExamImageViewModel>();
                var localImages = reportImageTabControlViewModel.LocalImages?.Images?.Where(examImage => examImage.IsSelected);
                if (localImages != null && localImages.Any())
                {
                    images.AddRange(localImages);
                }
                
                // Flattens every group's exam data and keeps only the selected items; this is null
                // when RemoteImages is null.
                _remoteExamDatas = reportImageTabControlViewModel.RemoteImages?.Groups
                    .SelectMany(g => g.ExamDatas).Where(d => d.IsSelected).ToList();
                if (_remoteExamDatas != null && _remoteExamDatas.Any())
                {
                    // Detaching before Clear stops the old wrappers from updating exam data.
                    UnRegisterSelectedEvent();
                    _remoteImages.Clear();
                    foreach (var remoteExamData in _remoteExamDatas)
                    {
                        // Name holds the exam data Id, which is the key OnSelectedChanged uses to
                        // find the source item.
                        var examImageViewModel = new ExamImageViewModel
                        {
                            Name = remoteExamData.Id,
                            ImageBytes = remoteExamData.PreviewImageBytes,
                            IsSelected = remoteExamData.IsSelected
                        };
                        examImageViewModel.SelectedChanged += OnSelectedChanged;
                        _remoteImages.Add(examImageViewModel);
                    }
                    images.AddRange(_remoteImages);
                }
                UpdateImages(images);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ImageStackLayout UpdateImages error:{e}");
            }
        }

        private void OnSelectedChanged(object sender, bool e)
        {
            if (sender is ExamImageViewModel remoteExamImage && _remoteExamDatas != null)
            {
                var name = remoteExamImage.Name;
                // The first item with a matching Id gets the new state; with no match, the change
                // is dropped.
                var remoteExamData = _remoteExamDatas.FirstOrDefault(c => c.Id == name);
                if (remoteExamData != null)
                {
                    remoteExamData.IsSelected = e;
                }
            }
        }

        private void UnRegisterSelectedEvent()
        {
            foreach (ExamImageViewModel remoteImage in _remoteImages)
            {
                remoteImage.SelectedChanged -= OnSelectedChanged;
            }
        }

        public void UpdateImages(IEnumerable<ExamImageViewModel> items)
        {
            // Clearing first means a null or empty list leaves the layout empty.
            Children.Clear();
            if (items != null)
            {
                foreach (var item in items)
                {
                    if (item is ExamImageViewModel imageViewModel)
                    {
                        Children.Add(new CheckableImageCell
                        {
                            BindingContext = imageViewModel,
                            WidthRequest = 80,
                            HeightRequest = 80,
                            VerticalOptions = LayoutOptions.Center
                        });
                    }
                }
            }
        }
    }
}
