/*
 * Builds the content a report view renders, either as a template preview with placeholder content
 * or as a finished report taken from an editor page's current state. The preview path reads field
 * names from the template's PatientInfo section and puts one blank image in each image list. The
 * editor path copies patient values, description, summary and selected images from the editor page
 * view model. Logo and digital signature come from the template through the report template
 * manager, and only when the login source is PersonalComputer. Remote exam images are first listed
 * with preview bytes; ProcessSelectedRemoteImages replaces those with downloaded buffers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Engineering.Workspace.ThreeDSection;
using Alsaren.IUS.Common.IO;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels
{
    /// <summary>
    /// Each Initialize call assigns new list instances instead of clearing the old ones, so a
    /// caller holding an earlier list keeps its earlier contents.
    /// </summary>
    public class ReportViewModel : ViewModel
    {
        private ReportTemplateInfo _reportTemplateInfo;
        /// <summary>
        /// Stays null when only the template-only Initialize has run on a fresh instance; Dispose
        /// checks for that.
        /// </summary>
        private ReportEditorPageViewModel _reportEditorPageViewModel;

        private readonly IReportTemplateManager _reportTemplateManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Only the editor overload sets this, and GetImageSectionData reads it, so it must be
        /// assigned before that method runs.
        /// </summary>
        private bool _downloadRemoteImages = false;

        public ImageInfo LogoImageSource { get; private set; }

        public List<IPatientInfoViewModel> PatientInfoData { get; private set; }

        public string IllnessDescription { get; private set; }

        public string Summary { get; private set; }

        public string Title { get; set; }

        public ImageInfo DigitalSignatueSource { get; private set; }
        

        public List<ImageInfo> ImageSectionData { get; private set; }

        public List<ImageInfo> OBGraphSectionData { get; private set; }

        public List<ImageInfo> WorksheetSectionData { get; private set; }
        

        public List<ExamDataViewModel> SelectedExamDatas { get; private set; }

        public DateTime ExamDateTime { get; set; }

        /// <summary>
        /// Both managers are resolved from the AppManager singleton here, so they have to be
        /// registered before any ReportViewModel is constructed.
        /// </summary>
        public ReportViewModel()
        {
            SelectedExamDatas = new List<ExamDataViewModel>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
        }

        /// <summary>
        /// Preview path: patient rows carry names but no values, and the text sections show
        /// translated example text. Each image list holds one empty ImageInfo so its section still
        /// renders as a placeholder.
        /// </summary>
        public void Initialize(ReportTemplateInfo reportTemplateInfo)
        {
            _reportTemplateInfo = reportTemplateInfo;

            GetLogoImageSource();

            PatientInfoData = new List<IPatientInfoViewModel>();
            var patientInfoSection = _reportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.PatientInfo) as PatientInfoSection;
            if (patientInfoSection != null)
            {
                // One row per template field, in template order, with the field name as the row
                // label.
                patientInfoSection.PatientInfos.ForEach(i => PatientInfoData.Add(new PatientInfoViewModel<string>(i.Name)));
            }

            ImageSectionData = new List<ImageInfo>{ new ImageInfo() };
            WorksheetSectionData = new List<ImageInfo>{ new ImageInfo() };
            OBGraphSectionData = new List<ImageInfo> { new ImageInfo() };

            IllnessDescription = TranslateHelper.Translate("DescriptionSectionContentExample");
            Summary = TranslateHelper.Translate("SummarySectionContentExample");

            GetDigitalSignatureImageSource();
        }

        /// <summary>
        /// Order matters here: the download flag is set first because GetImageSectionData reads it,
        /// and the editor view model is stored before anything reads its sections.
        /// </summary>
        public void Initialize(ReportTemplateInfo reportTemplateInfo, ReportEditorPageViewModel reportEditorPageViewModel, bool useRemoteImages = false)
        {
            _downloadRemoteImages = useRemoteImages;

            _reportTemplateInfo = reportTemplateInfo;
            _reportEditorPageViewModel = reportEditorPageViewModel;

            GetLogoImageSource();
            InitializePatientInfoData();

            IllnessDescription = _reportEditorPageViewModel.DescriptionSection.Text;
            Summary = _reportEditorPageViewModel.SummarySection.Text;
            
            GetImageSectionData();
            GetOBGraphData();
            GetWorksheetData();
            GetDigitalSignatureImageSource();
        }

        /// <summary>
        /// On MobileDevice the editor's patient rows are reused as they are. On other login sources
        /// the template's field order decides the rows, and each field is matched to an editor row
        /// by PatientInfoType. Matched rows are the editor's own objects, so renaming them here
        /// also renames them in the editor.
        /// </summary>
        private void InitializePatientInfoData()
        {

            if (_platformManager.LoginSource == LoginSource.MobileDevice)
            {
                // ToList copies the list but not the view models, so the Gender rename below
                // changes the editor's gender row too.
                PatientInfoData = _reportEditorPageViewModel.PatientInfoSection.PatientInfos.ToList();
                
                // The rename happens only if the gender row is a GenderPatientInfoViewModel; a
                // gender row of any other type keeps its name.
                var dataViewModel = PatientInfoData.FirstOrDefault(d => d.PatientInfoType == PatientInfoType.Gender) as GenderPatientInfoViewModel;
                if (dataViewModel != null)
                {
                    dataViewModel.Name = "Gender";
                }
            }
            else
            {
                PatientInfoData = new List<IPatientInfoViewModel>();
                var patientInfoSection = _reportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.PatientInfo) as PatientInfoSection;
                if (patientInfoSection != null)
                {
                    patientInfoSection.PatientInfos.ForEach(i =>
                    {
                        
                        IPatientInfoViewModel model = _reportEditorPageViewModel.PatientInfoSection.PatientInfos.FirstOrDefault(f => i.PatientInfoType == f.PatientInfoType);
                        if (model != null)
                        {
                            if (model.PatientInfoType == PatientInfoType.Gender)
                            {
                                // Gender is swapped for a new string row so the shown value goes
                                // through translation: the value's ToString result is used as the
                                // translation key. The Name assignment below then lands on this
                                // new object, not the editor's.
                                model = new PatientInfoViewModel<string>("Gender")
                                {
                                    Value = TranslateHelper.Translate(model.GetValue().ToString())
                                };
                            }

                            // For every type except Gender this overwrites the label of the
                            // editor's own row with the template field name.
                            model.Name = i.Name;
                            PatientInfoData.Add(model);
                        }
                        else
                        {
                            // A field with this name and no editor row of the same type falls back
                            // to the editor's GA row. If there is no GA row either, the field is
                            // left out entirely, while any other unmatched field gets an empty row
                            // below.
                            if (i.Name == "GestationalWeeksWithoutColon")
                            {
                                IPatientInfoViewModel patientInfoViewModel = _reportEditorPageViewModel.PatientInfoSection.PatientInfos.FirstOrDefault(f => f.PatientInfoType == PatientInfoType.GA);
                                if (patientInfoViewModel != null)
                                {
                                    patientInfoViewModel.Name = "GestationalWeeksWithoutColon";
                                    PatientInfoData.Add(patientInfoViewModel);
                                }
                            }
                            else
                            {
                                // An empty placeholder keeps the template's field in the report
                                // even though the editor has no value for it.
                                PatientInfoData.Add(new PatientInfoViewModel<string>(i.Name)
                                {
                                    PatientInfoType = i.PatientInfoType
                                });
                            }
                        }
                    });

                    // ExamDateTime is set only on this path and only when an ExamDate row exists;
                    // otherwise it keeps its previous value. The unboxing cast throws if the value
                    // is null or not a DateTime.
                    var examDataTimeInfoViewModel = _reportEditorPageViewModel.PatientInfoSection.PatientInfos.FirstOrDefault(f => f.PatientInfoType == PatientInfoType.ExamDate);
                    if (examDataTimeInfoViewModel != null)
                    {
                        ExamDateTime = (DateTime)examDataTimeInfoViewModel.GetValue();
                    }

                }
            }
        }

        /// <summary>
        /// Remote entries in ImageSectionData use the exam Id as their Name, so a returned image
        /// updates an entry only when its Name equals that Id. Unmatched images are ignored, and
        /// with duplicate names only the first entry is updated. Callers can run this later when
        /// Initialize was called with useRemoteImages false.
        /// </summary>
        public void ProcessSelectedRemoteImages()
        {
            var imageInfos = LocalImageCreator.Instance.GetRemoteImages(SelectedExamDatas.Select(v => v.GetExamData()));

            foreach (var remoteImage in imageInfos)
            {
                var imageInfo = ImageSectionData.FirstOrDefault(i => i.Name == remoteImage.Name);
                if (imageInfo != null)
                {
                    imageInfo.ImageBuffer = remoteImage.ImageBuffer;
                }
            }
        }

        /// <summary>
        /// Images selected on the OB tab come first, then images other users selected, with no
        /// de-duplication. An image present in both is listed twice. With no OB tab the list stays
        /// empty, unlike the preview's single placeholder.
        /// </summary>
        private void GetOBGraphData()
        {
            OBGraphSectionData = new List<ImageInfo>();

            var tabItems = _reportEditorPageViewModel.ImagesSection.TabItems;
            var obTab = tabItems.FirstOrDefault(t => t is OBGraphTabItemViewModel) as OBGraphTabItemViewModel;
            if (obTab != null)
            {
                OBGraphSectionData.AddRange(obTab.Images.Where(i => i.IsSelected).Select(i => new ImageInfo
                {
                    ImageBuffer = new ByteBuffer(i.ImageBytes),
                    Name = i.Name,
                    Type = ImageType.Ob
                }));

                OBGraphSectionData.AddRange(obTab.OtherUserSelectedImages.Select(i => new ImageInfo
                {
                    ImageBuffer = new ByteBuffer(i.ImageBytes),
                    Name = i.Name,
                    Type = ImageType.Ob
                }));
            }
        }

        /// <summary>
        /// Follows the same order and no-tab behaviour as GetOBGraphData, with images typed
        /// WorkSheet.
        /// </summary>
        private void GetWorksheetData()
        {
            WorksheetSectionData = new List<ImageInfo>();

            var tabItems = _reportEditorPageViewModel.ImagesSection.TabItems;
            var worksheetTab = tabItems.FirstOrDefault(t => t is WorksheetTabItemViewModel) as WorksheetTabItemViewModel;
            if (worksheetTab != null)
            {
                WorksheetSectionData.AddRange(worksheetTab.Images.Where(i => i.IsSelected).Select(i => new ImageInfo
                {
                    ImageBuffer = new ByteBuffer(i.ImageBytes),
                    Name = i.Name,
                    Type = ImageType.WorkSheet
                }));

                WorksheetSectionData.AddRange(worksheetTab.OtherUserSelectedImages.Select(i => new ImageInfo
                {
                    ImageBuffer = new ByteBuffer(i.ImageBytes),
                    Name = i.Name,
                    Type = ImageType.WorkSheet
                }));
            }
        }

        /// <summary>
        /// Local tab images come before remote exam previews, and this order is the order of the
        /// image section.
        /// </summary>
        private void GetImageSectionData()
        {
            ImageSectionData = new List<ImageInfo>();
            var tabItems = _reportEditorPageViewModel.ImagesSection.TabItems;
            var localImageTab = tabItems.FirstOrDefault(t => t is LocalImageTabItemViewModel) as LocalImageTabItemViewModel;
            if (localImageTab != null)
            {
                ImageSectionData.AddRange(localImageTab.Images.Where(i => i.IsSelected).Select(i => new ImageInfo
                {
                    ImageBuffer = new ByteBuffer(i.ImageBytes),
                    Name = i.Name,
                    Type = ImageType.Local
                }));

                ImageSectionData.AddRange(localImageTab.OtherUserSelectedImages.Select(i => new ImageInfo
                {
                    ImageBuffer = new ByteBuffer(i.ImageBytes),
                    Name = i.Name,
                    Type = ImageType.Local
                }));
            }

            var remoteImageTab = tabItems.FirstOrDefault(t => t is RemoteImageTabItemViewModel) as RemoteImageTabItemViewModel;
            if (remoteImageTab != null)
            {
                // This query is lazy, so it is evaluated separately by AddRange and by ToList, and
                // each pass reads IsSelected at that moment.
                var selectedRemoteExamDatas = remoteImageTab.Groups.SelectMany(g => g.ExamDatas).Where(d => d.IsSelected);

                ImageSectionData.AddRange(selectedRemoteExamDatas.Select(i => new ImageInfo
                {
                    ImageBuffer = i.PreviewImageBytes == null ? null : new ByteBuffer(i.PreviewImageBytes),
                    Name = i.Id,
                    Type = ImageType.Remote,
                    ExamDataId = i.Id
                }));

                // SelectedExamDatas is replaced before ProcessSelectedRemoteImages runs, because
                // that call downloads the images of the exams listed there.
                SelectedExamDatas = selectedRemoteExamDatas.ToList();

                if (_downloadRemoteImages)
                {
                    ProcessSelectedRemoteImages();
                }
            }
        }

        /// <summary>
        /// Only PersonalComputer logins load a logo; on other sources LogoImageSource keeps its
        /// previous value.
        /// </summary>
        private void GetLogoImageSource()
        {
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {

                // A missing section gives null, which the null-conditional on the next line
                // handles. A ReportTitle section of another class makes this direct cast throw.
                var reportTitleSection = (ReportTitleSection)_reportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.ReportTitle);
                var logoInfo = reportTitleSection?.ReportTitels.FirstOrDefault(t => t.ReportTitleType == ReportTitleType.Logo);
                if (logoInfo != null)
                {
                    var localImage = _reportTemplateManager.GetLogoImage(logoInfo.Value);
                    // The logo value is first used as a key for a stored logo. If the manager
                    // returns null, it is read as a file path, and ReadAllBytes throws if that
                    // file cannot be read.
                    LogoImageSource = (localImage == null) ? new ImageInfo { ImageBuffer = new ByteBuffer(System.IO.File.ReadAllBytes(logoInfo.Value)) } : new ImageInfo() { ImageBuffer = new ByteBuffer(localImage.ImageBytes), Name = localImage.Id };
                }
            }
        }

        /// <summary>
        /// Same login-source rule as the logo. If the manager finds no signature for the name,
        /// DigitalSignatueSource is left unchanged.
        /// </summary>
        private void GetDigitalSignatureImageSource()
        {
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                var digitalSignatueSection = _reportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.DigitalSignature);
                var name = ((DigitalSignatureSection)digitalSignatueSection)?.DigitalSignatue;
                if (name != null)
                {
                    var digitalSignatueInfo = _reportTemplateManager.GetDigitalSignature(name);
                    if (digitalSignatueInfo != null) DigitalSignatueSource = new ImageInfo { ImageBuffer = new ByteBuffer(digitalSignatueInfo.ImageBytes), Name = name, Type = ImageType.DigitalSignature };
                }
            }
        }

        /// <summary>
        /// Disposes the editor page's image tabs, which this class does not create, so the editor
        /// cannot use those tabs afterwards.
        /// </summary>
        public override void Dispose()
        {
            var tabItems = _reportEditorPageViewModel?.ImagesSection.TabItems;
            if (tabItems != null)
            {
                foreach (var tabItem in tabItems)
                {
                    tabItem.Dispose();
                }
            }
        }
    }
}
