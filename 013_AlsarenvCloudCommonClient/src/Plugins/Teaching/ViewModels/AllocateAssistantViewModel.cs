/*
 * Drives a modal dialog that assigns one assistant, or none, to a student in a given class and
 * course. The choices are the passed assistants preceded by an Unallocate entry with an empty Id,
 * and submitting sends the selected Id to EditStudentAssistant.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class AllocateAssistantViewModel : ModalPageViewModel, IAllocateAssistantViewModel
    {
        private string _classId;
        private string _courseId;
        private string _studentId;

        private readonly ITeachingManager _teachingManager;
        private readonly IUIManager _uiManager;

        private TeachingUserInfo _selectedAssistant;

        /// <summary>
        /// Raised with the chosen assistant only after the server accepts the change, and before
        /// the dialog is submitted.
        /// </summary>
        public global::System.EventHandler<TeachingUserInfo> SubmitComplaint;

        public ObservableCollection<TeachingUserInfo> Assistants { get; set; }

        public TeachingUserInfo SelectedAssistant
        {
            get => _selectedAssistant;
            set
            {
                if (_selectedAssistant != value)
                {
                    _selectedAssistant = value;
                    OnPropertyChanged(() => SelectedAssistant);
                }
            }
        }

        public AllocateAssistantViewModel(string classId, string courseId, string studentId, string assistantId, List<TeachingUserInfo> assistants)
        {
            _classId = classId;
            _courseId = courseId;
            _studentId = studentId;

            Assistants = new ObservableCollection<TeachingUserInfo>();
            // Placeholder entry: selecting it submits an empty assistant Id.
            Assistants.Add(new TeachingUserInfo(string.Empty, TranslateHelper.Translate("Unallocate"), string.Empty, string.Empty));
            foreach (var assistant in assistants)
            {
                Assistants.Add(assistant);
            }
            // Preselects the current assistant; a null or unknown assistantId falls back to the
            // first entry, the Unallocate placeholder, which an empty-string assistantId also
            // matches directly.
            SelectedAssistant = Assistants.FirstOrDefault(x => x.Id == assistantId) ?? Assistants.FirstOrDefault();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            IsBusy = true;
            var res = await _teachingManager.EditStudentAssistant(_classId, _courseId, _studentId, SelectedAssistant.Id);
            // On failure only a hint is shown and the dialog stays open for another try.
            if (res)
            {
                _uiManager.ShowHintMessage("Success");
                SubmitComplaint?.Invoke(this, SelectedAssistant);
                base.OnExecuteSubmitCommand(o);
            }
            else
            {
                _uiManager.ShowHintMessage("Fail");
            }
            IsBusy = false;
        }
    }
}
