/*
 * Shows an enlarged report image, starting with the thumbnail bytes it is given and then trying to
 * swap in a full image. The full image is looked up in local storage under a key built from the
 * report's record id and the exam data id, and is fetched through LocalImageCreator when it is not
 * there. The bytes found also replace the matching image in the current report's ReportImages
 * element, so the report and the enlarged view show the same image.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels
{
    public class EnlargeImageViewModel : ModalPageViewModel, IEnlargeImageViewModel
    {
        private readonly IExamDataManager _examDataManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly INewReportManager _newReportManager;

        private byte[] _imageBytes;

        public byte[] ImageBytes
        {
            get => _imageBytes;
            set
            {
                if (_imageBytes != value)
                {
                    _imageBytes = value;
                    OnPropertyChanged(() => ImageBytes);
                }
            }
        }

        /// <summary>
        /// ImageBytes is set from the thumbnail before InitData starts, so the view has something
        /// to show while the full image loads.
        /// </summary>
        public EnlargeImageViewModel(ImageItemViewModel imageViewModel)
        {
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _newReportManager = AppManager.Instance.GetManager<INewReportManager>();
            ImageBytes = imageViewModel.ImageBytes;

            // 子检查图片才Query原图
            InitData(imageViewModel);
        }

        /// <summary>
        /// Runs as async void from the constructor, so callers cannot await it. Failures are only
        /// logged, and IsBusy is reset in finally on every path, the early returns included.
        /// </summary>
        private async void InitData(ImageItemViewModel imageItemViewModel)
        {
            try
            {
                IsBusy = true;
                // Names that contain a hyphen keep the thumbnail and skip any lookup.
                if (imageItemViewModel.Name.Contains("-"))
                {
                    return;
                }

                // The item's Name is matched against ExamData.Id; an unknown id leaves the
                // thumbnail in place.
                var examData = _examDataManager.ExamDatas.FirstOrDefault(a => a.Id == imageItemViewModel.Name);
                if (examData == null)
                {
                    return;
                }

                var examDatas = new List<ExamData>();
                examDatas.Add(examData);

                if (_newReportManager.ReportData == null || _newReportManager.ReportData.NewReportInfo == null)
                {
                    return;
                }

                string recordId = string.Empty;
                if (_newReportManager.ReportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.RecordId))
                {
                    recordId = _newReportManager.ReportData.NewReportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                }

                // The key joins the record id and the exam data id with a pipe; record "R1" and
                // exam "E7" give "R1|E7".
                var remoteImage = _localDataManager.Get<RemoteImage>(recordId + "|" + examData.Id);
                if (remoteImage == null)
                {
                    // 没下过原图
                    var preImages = await LocalImageCreator.Instance.GetRemoteImagesAsync(examDatas);
                    // Only the first returned image is used, since the request carries a single
                    // ExamData.
                    if (preImages != null && preImages.Count > 0)
                    {
                        var pre = preImages[0].ImageBuffer.GetBytes();
                        ImageBytes = pre;

                        UpdateReportImages(imageItemViewModel.Name, pre);
                    }
                }
                else
                {
                    ImageBytes = remoteImage.ImageBytes;
                    UpdateReportImages(imageItemViewModel.Name, remoteImage.ImageBytes);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError("Enlarge Image fail," + e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Replaces the buffer of the first FileImageValue whose ExamDataId equals the given id,
        /// then writes the whole list back with SetValue so that the element takes the change. Does
        /// nothing when the report has no ReportImages element.
        /// </summary>
        private void UpdateReportImages(string examDataId, byte[] bytes)
        {
            if (_newReportManager.ReportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
            {
                var images = _newReportManager.ReportData.NewReportInfo.ElementValues[ElementTag.ReportImages] as ImageListElementValue;
                foreach (var image in images.Value)
                {
                    if (image is FileImageValue fileImage)
                    {
                        if (!string.IsNullOrEmpty(fileImage.ExamDataId) && fileImage.ExamDataId == examDataId)
                        {
                            fileImage.ImageBuffer = new IUS.Common.IO.ByteBuffer(bytes);
                            break;
                        }
                    }
                }

                _newReportManager.ReportData.NewReportInfo.ElementValues[ElementTag.ReportImages].SetValue(images.Value);
            }
        }
    }
}
