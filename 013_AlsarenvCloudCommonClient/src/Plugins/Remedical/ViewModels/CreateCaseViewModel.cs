/*
 * Backs a modal page that builds a case from images or videos and uploads it. The image collection
 * starts with one placeholder item (IsSelectBox); its select command opens a video-type page,
 * stores the chosen option in AIType and raises OnSelectImageEventHandler. AddImageData inserts
 * new items in front of the placeholder, each stamped with the current AIType. Submit validates,
 * may store the suggested patient id in the CreateNewCasePatientId setting, then passes every
 * non-placeholder item to the case manager. The manager's OnUpLoadCompleted result clears the busy
 * state and either closes the page or shows an error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class CreateCaseViewModel : ModalPageViewModel, ICreateCaseViewModel
    {
        private readonly IUIManager _uIManager;
        private readonly ISystemManager _systemManager;
        private readonly ICreateNewCaseManager _createNewCaseManager;
        private readonly IPlatformManager _platformManager;
        private string _patientId;
        private string _patientName;
        public string PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    _patientId = value;
                    OnPropertyChanged(() => PatientId);
                }
            }
        }

        public string PatientName 
        {
            get { return _patientName; }
            set
            {
                if (_patientName != value)
                {
                    _patientName = value;
                    OnPropertyChanged(() => PatientName);
                }
            }
        }
        public ObservableCollection<CreateRemoteDiagnosticImage> CreateRemoteDiagnosticImages { get;}
        private SelectVideoTypeViewModel SelectVideoTypeViewModel;
        public event EventHandler OnSelectImageEventHandler;

        /// <summary>
        /// Defaults to the Breast option; each image added keeps whatever option is here at the
        /// time it is added.
        /// </summary>
        public CasetypeOption AIType = new CasetypeOption() {Name= TranslateHelper.Translate("Breast"), AiType= "Breast" };
        public CreateCaseViewModel()
        {
            CreateRemoteDiagnosticImages = new ObservableCollection<CreateRemoteDiagnosticImage>();
            // The placeholder only gets a select handler, never a remove handler.
            CreateRemoteDiagnosticImage add = new CreateRemoteDiagnosticImage() { IsSelectBox = true };
            add.OnSelectImageEventHandler += OnOnSelectImageEventHandler;
            CreateRemoteDiagnosticImages.Add(add);
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _createNewCaseManager = AppManager.Instance.GetManager<ICreateNewCaseManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Unsubscribed in OnClosedRequest, which runs after a successful upload.
            _createNewCaseManager.OnUpLoadCompleted += OnUpLoadCompleted;
            PatientId = GetPatientId();
        }

        /// <summary>
        /// e is the upload result; all UI work is run through the main dispatcher.
        /// </summary>
        private void OnUpLoadCompleted(object sender, bool e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                IsBusy = false;
                if (e)
                {
                    //案例『XX』已上传！
                    _uIManager.ShowMessageBox("Prompt", "TheCaseHasBeenUploaded");
                    // Closing also detaches this handler from the manager.
                    OnClosedRequest();
                }
                else
                {
                    _uIManager.ShowMessageBox("Prompt", "TheCaseHasBeenUploadfial");
                }
            });
        }
        private void OnOnSelectImageEventHandler(object sender, EventArgs e)
        {
            // A new selector view model is created per click and is released after a non-null
            // choice.
            SelectVideoTypeViewModel = new SelectVideoTypeViewModel();
            SelectVideoTypeViewModel.OnSelectVieoType += OnSelectVieoType;
            _uIManager.ShowPage<ISelectVideoTypeViewModel>(SelectVideoTypeViewModel);
        }

        private void OnSelectVieoType(object sender, CasetypeOption e)
        {
            // A null option leaves AIType and the subscription unchanged.
            if (e == null)
            {
                return;
            }
            AIType = e;
            OnSelectImageEventHandler?.Invoke(this, EventArgs.Empty);
            SelectVideoTypeViewModel.OnSelectVieoType -= OnSelectVieoType;
            SelectVideoTypeViewModel = null;
        }

        /// <summary>
        /// A null data shows a document error and adds nothing; id is used later to find the item
        /// for removal.
        /// </summary>
        public void AddImageData(object data,bool isVideo,string id)
        {
            if (data == null)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    //文檔開啟失敗！
                    _uIManager.ShowMessageBox("Prompt", "DocumentError");
                });
                return;
            } 
            CreateRemoteDiagnosticImage create = new CreateRemoteDiagnosticImage()
            {
                Id= id,
                AiType = AIType,
                ImageData = data,
                IsVideo = isVideo
            };
            create.OnRemoveImageEventHandler += OnRemoveImageEventHandler;
            // Count - 1 keeps the placeholder last: with the placeholder and two images (Count 3)
            // the new item goes to index 2.
            CreateRemoteDiagnosticImages.Insert(CreateRemoteDiagnosticImages.Count - 1, create);
        }

        private void OnRemoveImageEventHandler(object sender, string e)
        {
            // Only the first item with a matching Id is removed.
            CreateRemoteDiagnosticImage image = CreateRemoteDiagnosticImages.FirstOrDefault(f => f.Id == e);
            if (image != null)
            {
                CreateRemoteDiagnosticImages.Remove(image);
            }
        }
        /// <summary>
        /// Suggests today's prefix (D) plus the lowest three-digit counter above the stored
        /// maximum. With a stored D005 it tries D001 to D006 and returns D006. A stored value from
        /// an earlier day is below D001, so D001 is returned. A stored value of D999 or more wraps
        /// to D001. A stored value that is not an integer makes Convert.ToInt64 throw.
        /// </summary>
        private string GetPatientId()
        {
            string maxPatientId = _systemManager.GetParameter<StringParameter>("CreateNewCasePatientId")?.Value;
            var index = 1;
            var value = SpliceString(index);
            var maxvalue = Convert.ToInt64(string.IsNullOrEmpty(maxPatientId) ? "0" : maxPatientId);
            var cnt = Convert.ToInt64(value);
            while (maxvalue >= cnt)
            {
                if (cnt >= Convert.ToInt64(SpliceString(999)))
                {
                    value = SpliceString(1);
                    break;
                }
                else
                {
                    index++;
                    value = SpliceString(index);
                    cnt = Convert.ToInt64(value);
                }
            }
            return value;
        }

        /// <summary>
        /// yyyyMMdd followed by a zero-padded counter, for example index 7 gives the date then 007.
        /// The date is read again on every call.
        /// </summary>
        private string SpliceString(int index) =>
            $"{DateTime.Now.ToString("yyyyMMdd")}{string.Format("{0:D3}", index)}";



        /// <summary>
        /// Checks run in this order and stop at the first failure. The image check needs at least
        /// two items because the placeholder always counts.
        /// </summary>
        protected override void OnExecuteSubmitCommand(object o)
        {
            if (string.IsNullOrEmpty(PatientId))
            {
                //寻查者身份证号为空
                _uIManager.ShowMessageBox("Prompt", "IdCannotBeEmpty");
                return;
            }
            if (string.IsNullOrEmpty(PatientName))
            {
                //寻查者名字为空
                _uIManager.ShowMessageBox("Prompt", "NameannotBeEmpty");
                return;
            }
            if (CreateRemoteDiagnosticImages.Count < 2)
            {
                //请添加至少一个影像
                _uIManager.ShowMessageBox("Prompt", "NoImageSelected");
                return;
            }
            var result = _uIManager.ShowMessageBox("Prompt", "ConfirmSubmit", MessageBoxButtonEnum.YesNo);
            if (result != MessageBoxResult.YesButton)
            {
                return;
            }
            StringParameter sp = _systemManager.GetParameter<StringParameter>("CreateNewCasePatientId");
            if (sp == null)
            {
                sp = new StringParameter() { Name = "CreateNewCasePatientId" };
                _systemManager.AddServerItemParameter(sp);
            }
            // The stored maximum advances only when the entered id (trimmed) equals a freshly
            // generated suggestion, meaning the user kept it. An edited id leaves the setting
            // unchanged, but the settings are saved either way.
            if (PatientId?.Trim() == GetPatientId())
            {
                sp.Value = PatientId;
            }
            _systemManager.SaveUserSetting();
            // Remains busy until OnUpLoadCompleted sets IsBusy back to false.
            IsBusy = true;
            // The placeholder is filtered out, and each option is reduced to its AiType string.
            _createNewCaseManager.CreateCaseAndUploadImages(PatientId, PatientName, CreateRemoteDiagnosticImages.Where(f => !f.IsSelectBox).Select(f => new SelfBuiltCaseInfo()
            {
                Id = f.Id,
                AiType = f.AiType.AiType,
                ImageData = f.ImageData,
                IsVideo= f.IsVideo
            }).ToList());
        }

        protected override void OnExecuteClose(object o)
        {
            base.OnExecuteClose(o);
        }

        protected override void OnClosedRequest()
        {
            // Detach before the base close so a later upload result does not reach a closed page.
            _createNewCaseManager.OnUpLoadCompleted -= OnUpLoadCompleted;
            base.OnClosedRequest();
        }
    }
}
