/*
 * Backs a modal page for managing a consultation's attached images and PDFs. Each list keeps Index
 * equal to list position: the constructor numbers incoming items from zero, and every removal
 * renumbers the rest. Each item's remove command is routed back here through
 * OnRemoveFileEventHandler. New files are uploaded through the message center before they are
 * added, with caps of six images and three PDFs. Submit and close raise UploadCompleted with true
 * or false before the base handling runs.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels;
using Alsaren.vCloud.Common.Storage;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class PatientDataManagementViewModel : ModalPageViewModel, IPatientDataManagementViewModel
    {
        public ObservableCollection<ConsultationFileMaterial> ConsultationImagingMaterials { get; set; }
        public ObservableCollection<ConsultationFileMaterial> ConsultationPDFDatas { get; set; }
        public ConsultationFileMaterial SelectedImage { get; set; }
        public ConsultationFileMaterial SelectedPdf { get; set; }
        public ButtonCommand OpenImageCommand { get; set; }
        public ButtonCommand OpenPdfCommand { get; set; }
        /// <summary>
        /// Raised with true on submit and false on close, so subscribers can tell which way the
        /// page ended.
        /// </summary>
        public event EventHandler<bool> UploadCompleted;
        private bool _isShowUpload;
        public bool IsShowUpload
        {
            get { return _isShowUpload; }
            set
            {
                if (_isShowUpload != value)
                {
                    _isShowUpload = value;
                    OnPropertyChanged(() => IsShowUpload);
                }
            }
        }
        private readonly Managers.Interfaces.IUIManager _uiManager;
        private readonly IPlatformManager _platformManager;
        private readonly Managers.Interfaces.IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// The items in the given lists are reused, not copied: their Index is overwritten and a
        /// remove handler is attached to each one.
        /// </summary>
        public PatientDataManagementViewModel(List<ConsultationFileMaterial> consultationImagingMaterials, List<ConsultationFileMaterial> consultationPDFDatas) : base()
        {
            _uiManager = AppManager.Instance.GetManager<Managers.Interfaces.IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<Managers.Interfaces.IvCloudClientManager>();
            ConsultationImagingMaterials = new ObservableCollection<ConsultationFileMaterial>();
            // Example: images [a, b, c] get Index 0, 1, 2, matching their positions in
            // ConsultationImagingMaterials, which OnOpenImage relies on.
            var index = 0;
            foreach (var item in consultationImagingMaterials)
            {
                item.Index = index++;
                item.OnRemoveFileEventHandler += OnRemoveImageEventHandler;
                ConsultationImagingMaterials.Add(item);
            }

            ConsultationPDFDatas = new ObservableCollection<ConsultationFileMaterial>();
            index = 0;
            foreach (var item in consultationPDFDatas)
            {
                item.Index = index++;
                item.OnRemoveFileEventHandler += OnRemovePDFEventHandler;
                ConsultationPDFDatas.Add(item);
            }
            OpenImageCommand = new ButtonCommand(OnOpenImage, "");
            OpenPdfCommand = new ButtonCommand(OnOpenPdf, "");
        }

        /// <summary>
        /// UploadCompleted is raised before the base handler runs; OnExecuteClose does the same
        /// with false.
        /// </summary>
        protected override void OnExecuteSubmitCommand(object o)
        {
            this.UploadCompleted?.Invoke(this,true);
            base.OnExecuteSubmitCommand(o);
        }
        protected override void OnExecuteClose(object o)
        {
            this.UploadCompleted?.Invoke(this, false);
            base.OnExecuteClose(o);
        }

        /// <summary>
        /// 打开PDF
        /// </summary>
        /// <param name="obj"></param>
        private async void OnOpenPdf(object obj)
        {
            // Nothing opens without a selection. The preview gets the selected PDF's url, a flag
            // for whether more than one PDF exists, and a ToList snapshot of the list, so later
            // additions or removals here do not reach it.
            if (SelectedPdf == null)
            {
                return;
            }
            await _uiManager.ShowPageAsync<ITeachingPDFPreviewViewModel>(new TeachingPDFPreviewViewModel(SelectedPdf.Url, (ConsultationPDFDatas.Count > 1))
            {
                SelectedPDF = SelectedPdf,
                ConsultationPDFDatas = ConsultationPDFDatas.ToList()
            }, false, false, typeof(IChatTableAppointmentViewModel), false);
        }

        /// <summary>
        /// 打开图片
        /// </summary>
        /// <param name="obj"></param>
        private async void OnOpenImage(object obj)
        {
            if (SelectedImage == null)
            {
                return;
            }
            // The image viewer receives a snapshot of the list and the selected item's Index as
            // its starting position, which points at the right image only while Index matches list
            // position.
            await _uiManager.ShowPageAsync<IConsultationImagingMaterialShowViewModel>(new ConsultationImagingMaterialShowViewModel(ConsultationImagingMaterials.ToList(), SelectedImage.Index), false, false, typeof(IChatTableAppointmentViewModel), false);

        }

        /// <summary>
        /// Null data gets an error message box and nothing is added. Both prompts in this method
        /// are shown through the main dispatcher.
        /// </summary>
        public void AddImageData(byte[] data)
        {
            if (data == null)
            {
                this._platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager.ShowMessageBox("Prompt", "DocumentError", IUS.Common.Client.Enums.MessageBoxButtonEnum.Ok, null);
                });

                return;
            }
            // At most six images: with six already listed, the hint is shown and nothing is
            // uploaded.
            if (ConsultationImagingMaterials.Count >= 6)
            {
                this._platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager.ShowHintMessage("MaximumImageLimit");
                });

                return;
            }

            // The upload call returns the url directly, before the item exists. FileTokenInfo
            // parses that url for the TokenId used as the item's Id, which the remove handlers
            // later look up.
            var url = _vCloudClientManager.MessageCenter.UploadFile(data);
            FileTokenInfo fileToken = new FileTokenInfo(url);
            var id = fileToken.TokenId;
            var ConsultationFileMaterial = new ConsultationFileMaterial
            {
                ImageData = data,
                Url = url,
                Id = id,
                Index = ConsultationImagingMaterials.Count,
                IsPdf = false
            };
            ConsultationFileMaterial.OnRemoveFileEventHandler += OnRemoveImageEventHandler;
            this._platformManager.MainDispatcher.Invoke(() =>
            {
                // Index is set again inside the dispatched call so it equals the count at the
                // moment of adding, e.g. 2 when two images are already listed.
                ConsultationFileMaterial.Index = ConsultationImagingMaterials.Count;
                ConsultationImagingMaterials.Add(ConsultationFileMaterial);
            });
        }

        /// <summary>
        /// Follows AddImageData for PDFs: a null name or path shows the error prompt, a fourth PDF
        /// is refused, and the file is uploaded by path rather than by bytes.
        /// </summary>
        public void AddPdfData(string pdfName,string filePath)
        {
            if (pdfName == null || filePath == null)
            {
                this._platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager.ShowMessageBox("Prompt", "DocumentError", IUS.Common.Client.Enums.MessageBoxButtonEnum.Ok, null);
                });
                return;
            }
            if (ConsultationPDFDatas.Count >= 3)
            {
                this._platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager.ShowHintMessage("MaximumFileLimit");
                });

                return;
            }
            var url = _vCloudClientManager.MessageCenter.UploadFile(filePath);
            FileTokenInfo fileToken = new FileTokenInfo(url);
            var id = fileToken.TokenId;
            var ConsultationFileMaterial = new ConsultationFileMaterial
            {
                Id = id,
                Name = pdfName,
                Url = url,
                Index = ConsultationPDFDatas.Count,
                IsPdf = true
            };
            ConsultationFileMaterial.OnRemoveFileEventHandler += OnRemovePDFEventHandler;
            ConsultationPDFDatas.Add(ConsultationFileMaterial);
        }

        private void OnRemovePDFEventHandler(object sender, string e)
        {
            // Items are found by Id, so if two share an Id only the first is removed; an unmatched
            // Id changes nothing but the renumbering pass.
            var consultationFileMaterial = ConsultationPDFDatas.FirstOrDefault(f => f.Id == e);
            if (consultationFileMaterial != null)
            {
                // The handler is detached so the removed item no longer reaches this view model if
                // its command fires again.
                consultationFileMaterial.OnRemoveFileEventHandler -= OnRemovePDFEventHandler;
                ConsultationPDFDatas.Remove(consultationFileMaterial);
            }

            // Renumbering keeps Index equal to position: removing the item at 0 from [0, 1, 2]
            // leaves the other two as 0 and 1.
            var index = 0;
            foreach (var item in ConsultationPDFDatas)
            {
                item.Index = index++;
            }
        }

        /// <summary>
        /// Same removal and renumbering as for PDFs, applied to the image list.
        /// </summary>
        private void OnRemoveImageEventHandler(object sender, string e)
        {
            var consultationFileMaterial = ConsultationImagingMaterials.FirstOrDefault(f => f.Id == e);
            if (consultationFileMaterial != null)
            {
                consultationFileMaterial.OnRemoveFileEventHandler -= OnRemoveImageEventHandler;
                ConsultationImagingMaterials.Remove(consultationFileMaterial);
            }

            var index = 0;
            foreach (var item in ConsultationImagingMaterials)
            {
                item.Index = index++;
            }
        }

        protected override void DoDispose()
        {
            base.OnClosedRequest();
            IUS.Common.Log.Logger.WriteLineInfo("PatientDataManagementViewModel DoDispose");

            base.DoDispose();
        }
    }
}
