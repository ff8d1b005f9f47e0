/*
 * Lets a student mark answers on a distributed multi-frame image and save or submit them.
 * Construction picks the image's low-quality file, or else its first file, and builds an editable
 * TeachingDisplayViewModel for it. It then loads the answer sheet for the distribution and wraps
 * each answer detail as a question. A question's TargetTime holds the frame it was answered on,
 * and -1 means unanswered; the display's EraseAnswer event resets it. Save and Submit both go
 * through SaveAnswer, which checks the sheet's time window and sends every question's frame to the
 * teaching manager.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Vid2;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ImageProcessViewModel : ModalPageViewModel, IImageProcessViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly ITeachingManager _teachingManager;
        private readonly TeachingTerminalImageData _imageData;
        private TeachingDisplayViewModel _displayViewModel;
        private AnswerSheet _answerSheet;

        public ButtonCommand SaveCommand { get; set; }

        public TeachingTerminalImageData ImageData => _imageData;

        public bool IsExercises { get; set; }

        public TeachingDisplayViewModel DisplayViewModel
        {
            get { return _displayViewModel; }
            set
            {
                if (_displayViewModel != value)
                {
                    _displayViewModel = value;
                    OnPropertyChanged(() => DisplayViewModel);
                }
            }
        }

        public ObservableCollection<ImageQuestionViewModel> Questions { get; set; }

        public ImageProcessViewModel(DistributionRecord distributionRecord
                                                ,TeachingTerminalImageData imageData)
        {
            _imageData = imageData;
            IsExercises = distributionRecord.IsExercises;

            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();

            Questions = new ObservableCollection<ImageQuestionViewModel>();

            SaveCommand = new ButtonCommand(OnExecuteSaveCommand);
            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand);
            InitData(distributionRecord, imageData);
        }


        /// <summary>
        /// Started from the constructor without being awaited, so the page exists before the sheet
        /// arrives; IsBusy stays true and IsEnabled false until loading ends.
        /// </summary>
        private async void InitData(DistributionRecord distributionRecord
                                           , TeachingTerminalImageData imageData)
        {
            IsBusy = true;
            IsEnabled = false;

            var fileInfo = imageData.Files.
                            FirstOrDefault(f => f.ImageQuality == Protocol.Infrastructures.ImageQuality.Low) ??
                            imageData.Files.FirstOrDefault();

            // Passing false makes the display editable, so FillAnswer and the erase commands take
            // effect.
            DisplayViewModel = new TeachingDisplayViewModel(fileInfo.FileTokenString, false);
            DisplayViewModel.EraseAnswer += OnEraseAnswer;

            //获取答题纸
            _answerSheet = await _teachingManager.GetAnswerSheetByDistributionId(distributionRecord.Id);
            if (_answerSheet != null)
            {
                foreach (var answerDetail in _answerSheet.AnswerDetails)
                {
                    var questionViewModel = new ImageQuestionViewModel(answerDetail);
                    questionViewModel.FillCommand = new ButtonCommand(FillAnswer);
                    Questions.Add(questionViewModel);
                }

                // When the sheet was answered against a different image token than the one shown
                // now, every saved frame is reset to -1, since those frame numbers refer to
                // another file.
                if (_answerSheet.ImageToken != DisplayViewModel.FileTokenString)
                {
                    foreach (var item in Questions)
                    {
                        item.TargetTime = -1;
                    }
                }

                // Only details with TargetTime of 0 or more become markers on the display.
                DisplayViewModel.InitAnswerDetails(Questions.Select(x => x.AnswerDetail).ToList());
            }

            IsBusy = false;
            IsEnabled = true;
        }


        /// <summary>
        /// obj is the question Id, and only enabled questions are filled. TargetTime takes the
        /// frame returned by the display, which is -1 when the current frame already holds an
        /// answer or the image has no frames yet, so the question stays unanswered.
        /// </summary>
        private void FillAnswer(object obj)
        {
            if (obj is string id && !string.IsNullOrEmpty(id))
            {
                var item = Questions.FirstOrDefault(q => q.Id == id && q.IsEnabled);
                if (item != null)
                {
                    item.TargetTime = DisplayViewModel.FillAnswer(item.Id, item.Description);
                }
            }
        }

        /// <summary>
        /// Runs when the display removes a marker; resetting to -1 makes the question count as
        /// unanswered again for the submit check.
        /// </summary>
        private void OnEraseAnswer(object sender, string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                var item = Questions.FirstOrDefault(q => q.Id == id);
                if (item != null)
                {
                    item.TargetTime = -1;
                }
            }
        }

        private async void OnExecuteSaveCommand(object o)
        {
            IsBusy = true;

            //保存答案
            if (await SaveAnswer(false))
            {
                _uiManager.ShowHintMessage("SaveSuccess");
            }

            IsBusy = false;
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            //未完成检查是否有未作答的题目
            if (!IsExercises && Questions.FirstOrDefault(x => x.TargetTime < 0) != null)
            {
                _uiManager.ShowHintMessage("PaperNotFinished");
            }
            else if (_uiManager.ShowMessageBox("Prompt", "ConfirmSubmitTeachingExam", MessageBoxButtonEnum.OkCancel) == MessageBoxResult.Ok)
            {
                IsBusy = true;

                // true marks the answers as submitted; SubmitedEvent, the success hint and the
                // base submit command run only when saving succeeded.
                if (await SaveAnswer(true))
                {
                    SubmitedEvent?.Invoke(this, null);
                    _uiManager.ShowHintMessage("SubmitSuccess");
                    base.OnExecuteSubmitCommand(o);
                }

                IsBusy = false;
            }
        }

        private async Task<bool> SaveAnswer(bool isSubmitted)
        {
            if (_answerSheet != null)
            {
                // Compares local DateTime.Now with the sheet's StartTime and EndTime; outside that
                // window nothing is sent and the caller gets false.
                if (_answerSheet.StartTime > DateTime.Now || _answerSheet.EndTime < DateTime.Now)
                {
                    _uiManager.ShowHintMessage("NotWithinExamDate");
                    return false;
                }

                // Each question is sent as its Id with its TargetTime, including -1 for unanswered
                // ones, together with the token of the file on display.
                var saveResult = await _teachingManager.HandAnswer(_answerSheet.Id
                                              , _imageData.Id
                                              , _displayViewModel.FileTokenString
                                              , Questions.Select(x => new SubjectAnswer(x.Id, x.TargetTime)).ToList()
                                              , isSubmitted);

                // A null or empty result from HandAnswer means success; any other string is shown
                // as the hint.
                if (string.IsNullOrEmpty(saveResult))
                {
                    return true;
                }
                else
                {
                    _uiManager.ShowHintMessage(saveResult);
                    return false;
                }
            }
            // Without an answer sheet nothing is saved, so Save shows no hint and Submit does not
            // complete.
            return false;
        }

        public event EventHandler SubmitedEvent;
    }
}
