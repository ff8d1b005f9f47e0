/*
 * Represents one student row in a class listing, showing the student's name and assigned
 * assistant, with commands to change the assistant or remove the student. Both constructors end in
 * the one taking a TeachingStudentInfo. It resolves the assistant's display name from the passed
 * list and keeps the class, course and assistant ids for later server calls. Allocate opens an
 * assistant picker and updates the name when the picker reports a choice. Remove asks for
 * confirmation, calls the teaching manager, and on success raises RemoveStudentComplaint so the
 * owner can drop the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class StudentInfoViewModel : ViewModel
    {
        #region [Variables]
        private readonly IUIManager _uiManager;
        private readonly ITeachingManager _teachingManager;
        /// <summary>
        /// These ids come from the student info and are passed to the allocate and remove calls.
        /// Only _assistantId changes afterwards, when a new assistant is chosen.
        /// </summary>
        private string _classId;
        private string _courseId;
        private string _assistantId;
        private string _assistantName;
        #endregion

        #region [Event Handlers]
        /// <summary>
        /// A public delegate field rather than an event, so any holder can also assign or invoke
        /// it. It is raised with null arguments after a successful removal.
        /// </summary>
        public EventHandler RemoveStudentComplaint;
        #endregion

        #region [Properties]

        public string StudentId { get;set; }
        public string StudentName { get; set; }

        /// <summary>
        /// Set once in the constructor and not updated by later allocations.
        /// </summary>
        public bool IsContainAssistant { get; }

        public string AssistantName
        {
            get => _assistantName;
            set
            {
                // Notifies only on a real change, so the view updates when OnAssistantChanged
                // stores a different name.
                if (_assistantName != value)
                {
                    _assistantName = value;
                    OnPropertyChanged(() => AssistantName);
                }
            }
        }

        public DateTime CreateTime { get; set; }
        #endregion

        #region [Command]

        public ButtonCommand AllocateCommand { get; set; }

        public ButtonCommand RemoveCommand { get; set; }
        #endregion

        #region [Constructors]

        /// <summary>A member of the selected class as 013's class page lists it.</summary>
        public StudentInfoViewModel(TeachingUserInfoMessage user, List<TeachingUserInfo> assistants)
            : this(new TeachingStudentInfo
            {
                StudentId = user.Id,
                StudentName = string.IsNullOrEmpty(user.FullName) ? user.Name : user.FullName,
                CreateTime = user.CreateTime,
                ClassId = AppManager.Instance.GetManager<ITeachingManager>().SelectedClass?.Id
            }, assistants)
        {
        }

        public StudentInfoViewModel(TeachingStudentInfo student, List<TeachingUserInfo> assistants)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();

            _classId = student.ClassId;
            _courseId = student.CourseId;
            _assistantId = student.AssistantId;
            StudentId = student.StudentId;
            StudentName = student.StudentName;
            // A null list counts the same as an empty one.
            IsContainAssistant = assistants != null && assistants.Count > 0;
            var assistant = assistants?.FirstOrDefault(x => x.Id == student.AssistantId);
            // If no listed assistant has the student's AssistantId, the translated "Unallocate"
            // text is shown. For example, a list with A and B and an AssistantId of C gives
            // "Unallocate".
            AssistantName = assistant == null ? TranslateHelper.Translate("Unallocate") : assistant.DisplayName;
            CreateTime = student.CreateTime;

            AllocateCommand = new ButtonCommand(OnAllocate);
            RemoveCommand = new ButtonCommand(OnRemove);

        }
        #endregion

        #region  [Event Methods]
        private async void OnAllocate(object obj)
        {
            // The class's assistants are fetched again on each click instead of reusing the list
            // given to the constructor.
            var assistants = await _teachingManager.GetClassAssistants(_classId);
            var viewModel = new AllocateAssistantViewModel(_classId, _courseId, StudentId, _assistantId, assistants);
            // Subscribes before the page is shown, so a choice made there updates this row. Each
            // click builds a new picker view model with its own subscription.
            viewModel.SubmitComplaint += OnAssistantChanged;
            _uiManager.ShowPageAsync<IAllocateAssistantViewModel>(viewModel);
        }

        private async void OnRemove(object obj)
        {
            // The removal runs only when the user answers Ok. If the server returns false, no hint
            // is shown and RemoveStudentComplaint is not raised.
            if (_uiManager.ShowMessageBox("Prompt", "RemoveStudentPrompt", MessageBoxButtonEnum.OkCancel) == MessageBoxResult.Ok)
            {
                var result = await _teachingManager.RemoveStudent(_classId, _courseId, StudentId);
                if (result)
                {
                    _uiManager.ShowHintMessage("Success");
                    RemoveStudentComplaint?.Invoke(this, null);
                }
            }
        }
        /// <summary>
        /// Keeps the new id so a later allocation opens the picker with this assistant as the
        /// current one.
        /// </summary>
        private void OnAssistantChanged(object sender,TeachingUserInfo assistant)
        {
            _assistantId = assistant.Id;
            AssistantName = assistant.DisplayName;
        } 
        #endregion
    }
}
