/*
 * Shows a report's images as a grouped, two-column list. When the binding context becomes the
 * preview view model, the page reads three image lists from its report info. It pairs each list's
 * file images into rows tagged with a translated heading and binds them to the list, which groups
 * rows by that heading. The list shows as busy until the view model is not busy or raises its
 * remote-images-completed event, which rebuilds the rows.
 */
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Xamarin.Forms.Xaml;

using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreviewReportPage : PrimaryContentPage
    {
        /// <summary>
        /// Cleared and refilled in place, so the list bound to this collection sees changes without
        /// being rebound.
        /// </summary>
        private readonly ObservableCollection<ImageTwoColumnsViewModel<ImageInfo>> _imageGroups;

        public PreviewReportPage()
        {
            InitializeComponent();
            _imageGroups = new ObservableCollection<ImageTwoColumnsViewModel<ImageInfo>>();

            ReportList.IsBusy = true;
            // The group key is the row's title, so rows built from one image list share a header;
            // any item of another type gets an empty key.
            ReportList.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "ImageTitle",
                KeySelector = (object obj) =>
                {
                    if(obj is ImageTwoColumnsViewModel<ImageInfo> viewModel)
                        return viewModel.ImageTitle;
                    return string.Empty;
                }
            });
        }

        private void ConvertExamDataToColumns(List<ImageInfo> images, string title)
        {
            if (images != null && images.Count > 0)
            {
                // Steps by two. With five images the rows are (0,1), (2,3) and (4,null), and the
                // numbers passed for the last row are 5 and 6.
                for (int i = 0; i <= images.Count - 1; i += 2)
                {
                    var hasRight = i + 1 < images.Count;
                    var viewModel = new ImageTwoColumnsViewModel<ImageInfo>(images[i],
                        hasRight ? images[i + 1] : null, i + 1, i + 2)
                    {
                        ImageTitle = title,
                    };
                    _imageGroups.Add(viewModel);
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // Detaches the handler added on binding, so the view model no longer calls back into
            // this page.
            if (BindingContext is NewPreviewReportPageViewModel viewModel)
            {
                viewModel.RemoteImagesCompleted -= OnRemoteImagesCompleted;
            }
        }

        private void PreviewReportPage_OnBindingContextChanged(object sender, EventArgs e)
        {
            if (BindingContext is NewPreviewReportPageViewModel viewModel)
            {
                UpdateImages(viewModel.ReportInfo);
                ReportList.ItemsSource = _imageGroups;
                viewModel.RemoteImagesCompleted += OnRemoteImagesCompleted;
                // Clears the busy indicator at once when the view model is not busy; otherwise it
                // stays on until OnRemoteImagesCompleted.
                if (!viewModel.IsBusy)
                {
                    ReportList.IsBusy = false;
                }

            }
        }

        private void OnRemoteImagesCompleted(object sender, EventArgs e)
        {
            if(BindingContext is NewPreviewReportPageViewModel viewModel)
            {
                // Rebuilds every row from the report info as it stands when the event is raised.
                UpdateImages(viewModel.ReportInfo);
                ReportList.IsBusy = false;
            }
        }

        private void UpdateImages(ReportInfo reportInfo)
        {
            // Clearing first keeps repeated calls from adding the same rows twice; groups are then
            // added in the order images, worksheet, OB graph.
            _imageGroups.Clear();
            List<ImageInfo> originImageInfos = GetImageInfos(ElementTag.ReportImages, reportInfo);
            List<ImageInfo> worksheetImageInfos = GetImageInfos(ElementTag.ReportWorkSheet, reportInfo);
            List<ImageInfo> obGraphImageInfos = GetImageInfos(ElementTag.ReportOBGraph, reportInfo);

            ConvertExamDataToColumns(originImageInfos, TranslateHelper.Translate("Images"));
            ConvertExamDataToColumns(worksheetImageInfos, TranslateHelper.Translate("Measurementworksheet"));
            ConvertExamDataToColumns(obGraphImageInfos, TranslateHelper.Translate("OBGraph"));
        }

        private List<ImageInfo> GetImageInfos(ElementTag elementTag, ReportInfo reportInfo)
        {
            List<ImageInfo> imageInfos = new List<ImageInfo>();

            // A missing tag or a value of another type gives an empty list, which
            // ConvertExamDataToColumns skips.
            if (reportInfo.ElementValues.ContainsKey(elementTag))
            {
                if (reportInfo.ElementValues[elementTag] is ImageListElementValue elementValue)
                {
                    // Only FileImageValue entries are kept, and each ImageInfo carries just the
                    // image buffer.
                    var localImageList = elementValue.Value.OfType<FileImageValue>();
                    imageInfos.AddRange(localImageList.Select(v => new ImageInfo()
                    {
                        ImageBuffer = v.ImageBuffer,
                    }));
                }
            }
            return imageInfos;
        }
    }
}
