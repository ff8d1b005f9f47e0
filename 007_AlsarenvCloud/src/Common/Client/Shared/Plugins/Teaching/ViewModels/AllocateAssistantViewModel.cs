/*
 * Backs a modal picker that assigns one assistant, or none, to a student in a given class and
 * course. The constructor puts an unallocated entry first in the choice list and preselects the
 * current assistant. Submitting sends the chosen assistant's Id to the teaching manager. Only a
 * successful call notifies SubmitComplaint listeners and runs the base submit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class AllocateAssistantViewModel : ModalPageViewModel, IAllocateAssistantViewModel
    {
        string _classId;
        string _courseId;
        string _studentId;
        readonly ITeachingManager _teachingManager;
        readonly IUIManager _uiManager;
        TeachingUserInfo _selectedAssistant;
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

        /// <summary>
        /// Raised with the chosen assistant after the teaching manager reports success, before the
        /// base submit runs.
        /// </summary>
        public EventHandler<TeachingUserInfo> SubmitComplaint;

        public AllocateAssistantViewModel(string classId, string courseId, string studentId, string assistantId, List<TeachingUserInfo> assistants)
        {
            _classId = classId;
            _courseId = courseId;
            _studentId = studentId;
            Assistants = new ObservableCollection<TeachingUserInfo>();
            // The placeholder carries an empty Id, so choosing the Unallocate entry sends an empty
            // assistant Id.
            Assistants.Add(new TeachingUserInfo("", TranslateHelper.Translate(nameof(Texts.Unallocate)), "", ""));
            foreach (var item in assistants)
            {
                Assistants.Add(item);
            }
            // When assistantId matches no entry, for example an id missing from the passed list,
            // the placeholder at position 0 is selected.
            SelectedAssistant = Assistants.FirstOrDefault(x => x.Id == assistantId) ?? Assistants.FirstOrDefault();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            // IsBusy is set for the whole request and cleared on both the success and failure
            // paths.
            IsBusy = true;
            if (await _teachingManager.EditStudentAssistant(_classId, _courseId, _studentId, SelectedAssistant.Id))
            {
                _uiManager.ShowHintMessage(nameof(Texts.Success));
                SubmitComplaint?.Invoke(this, SelectedAssistant);
                base.OnExecuteSubmitCommand(o);
            }
            else
            {
                _uiManager.ShowHintMessage(nameof(Texts.Fail));
            }
            IsBusy = false;
        }
    }

}
