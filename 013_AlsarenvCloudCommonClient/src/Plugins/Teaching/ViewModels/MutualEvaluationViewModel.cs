/*
 * Drives the modal page where each score item of an answer sheet is marked qualified or not and
 * then submitted. The constructor wraps every AnswerDetail in an ExamSubjectViewModel. It also
 * sets up a TeachingDisplayViewModel whose ShowAnswer event switches which subject tab is visible.
 * Submitting flattens all item states into EvaluationItems and refuses while any is still Pending.
 * It then asks for confirmation and sends the items with the comment to the teaching manager; an
 * empty reply means success.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq; using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class MutualEvaluationViewModel : ModalPageViewModel, IMutualEvaluationViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly ITeachingManager _teachingManager;
        private string _comment;
        private TeachingDisplayViewModel _displayViewModel;

        public string AnswerSheetId { get; set; }

        public ObservableCollection<ExamSubjectViewModel> AnswerDetails { get; set; }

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

        public string Comment
        {
            get { return _comment; }
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    OnPropertyChanged(() => Comment);
                }
            }
        }

        public MutualEvaluationViewModel(EvaluationAssignment data)
        {
            AnswerSheetId = data.AnswerSheetId;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand);
            AnswerDetails = new ObservableCollection<ExamSubjectViewModel>(data.AnswerDetails.Select(x => new ExamSubjectViewModel(x)));

            _displayViewModel = new TeachingDisplayViewModel(data.ImageToken, true);
            // The handler is attached before InitAnswerDetails, so a ShowAnswer raised during that
            // call already updates visibility.
            _displayViewModel.ShowAnswer += OnChangeShow;
            _displayViewModel.InitAnswerDetails(data.AnswerDetails);
        }

        /// <summary>
        /// Shows only the subject whose Id equals the given one and hides every other. If no Id
        /// matches, all subjects are hidden.
        /// </summary>
        private void OnChangeShow(object sender, string subjectId)
        {
            foreach (var examSubjectViewModel in AnswerDetails)
            {
                examSubjectViewModel.IsSubjectVisible = examSubjectViewModel.Id.Equals(subjectId);
            }
        }

        protected override  async void OnExecuteSubmitCommand(object o)
        {
            var items = new List<EvaluationItem>();
            foreach (var answerDetail in AnswerDetails)
            {
                foreach (var item in answerDetail.Items)
                {
                    // Each item's integer IsQualified is cast back to QualifiedState and paired
                    // with its subject's Id.
                    items.Add(new EvaluationItem
                    {
                        SubjectId = answerDetail.Id,
                        ItemId = item.Id,
                        IsQualified = (QualifiedState) item.IsQualified
                    });
                }
            }

            // A single Pending item blocks the whole submit with a hint, and nothing is sent.
            if (items.FirstOrDefault(x => x.IsQualified == QualifiedState.Pending) != null)
            {
                _uiManager.ShowHintMessage("UnCompletedItemHit");
                return;
            }

            // Declining the confirmation leaves the page as it is, with no request sent.
            if (_uiManager.ShowMessageBox("Prompt", "ConfirmSubmitTeachingExam", MessageBoxButtonEnum.YesNo) ==
                MessageBoxResult.Yes)
            {
                var result = await _teachingManager.CommitTeachingAssessment(AnswerSheetId, Comment, items, false);

                // An empty or null string from CommitTeachingAssessment counts as success, and the
                // base submit handling runs. Any other string is shown to the user as the hint.
                if (string.IsNullOrEmpty(result))
                {
                    _uiManager.ShowHintMessage("SubmitSuccess");
                    base.OnExecuteSubmitCommand(o);
                }
                else
                {
                    _uiManager.ShowHintMessage(result);
                }
            }
        }
    }
}
