/*
 * Shows and edits the participant list of one course for a given filter type. The constructor
 * starts loading the list from ITrainingManager without waiting for it and marks the page busy
 * meanwhile. Adding goes through a separate AddMemberViewModel page whose AddMemberEvent calls
 * back into this class. Both adding and deleting first ask the training manager to change the
 * course members, and they touch the local ObservableCollection only after it reports success. No
 * add page opens once four participants are shown.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Setting;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class CourseParticipantsViewModel : BasePageViewModel, ICourseParticipantsViewModel
    {
        private ITrainingManager _trainingManager;
        private readonly IUIManager _uIManager;
        private bool _isSearchResultEmpty;
        public bool IsSearchResultEmpty
        {
            private set
            {
                if (_isSearchResultEmpty != value)
                {
                    _isSearchResultEmpty = value;
                    OnPropertyChanged(() => IsSearchResultEmpty);
                }
            }
            get
            {
                return _isSearchResultEmpty;
            }
        }

        /// <summary>
        /// Bound list of participants; GetCourseParticipant fills it, and afterwards it changes
        /// only after a server call succeeds.
        /// </summary>
        public ObservableCollection<AccountDetail> ParticipantsMembers { private set; get; }

        private string _courseId;

        private UsCourseFilterType _usCourseFilterType;
        public ButtonCommand SelectParticipantsCommand { get; }
        public ButtonCommand DeleteParticipantsCommand { get; }

        public string ParticipantsTitle { get; }
         public CourseParticipantsViewModel(string courseId,UsCourseFilterType usCourseFilterType)
        {
            _courseId = courseId;

            _usCourseFilterType = usCourseFilterType;
            // The filter type's enum name serves as the translation key for the page title.
            ParticipantsTitle = TranslateHelper.Translate(usCourseFilterType.ToString());
            ParticipantsMembers = new ObservableCollection<AccountDetail>();

            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            SelectParticipantsCommand = new ButtonCommand(SelectParticipants, "AddParticipants");
            DeleteParticipantsCommand = new ButtonCommand(DeleteParticipants, "");
            // Fire-and-forget: the constructor returns before the participants arrive, and the
            // collection fills in later.
            GetCourseParticipant();
        }
        /// <summary>
        /// Appends the fetched participants to whatever is already in the collection. On failure
        /// the error is logged and the list stays as it was; IsBusy is cleared in every case.
        /// </summary>
        private async void GetCourseParticipant()
        {
            IsBusy = true;
            try
            {
                var participants = await _trainingManager.FindCourseParticipantAsync(_courseId);
                foreach (var item in participants)
                {
                    ParticipantsMembers.Add(item);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetCourseParticipant error : {0}", ex));
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void SelectParticipants(object obj)
        {
            try
            {

                // Caps the list at four: with 4 or more participants shown, a hint appears and no
                // add page opens.
                if (ParticipantsMembers != null && ParticipantsMembers.Count >= 4)
                {
                    _uIManager.ShowHintMessage("NumberParticipants");
                    return;
                }
                var addMemberViewModel = new AddMemberViewModel(_usCourseFilterType);
                // Each opening of the add page creates a new view model and subscribes this
                // handler to it.
                addMemberViewModel.AddMemberEvent += OnAddMemberEvent;
                await _uIManager.ShowPageAsync<IAddMemberViewModel>(addMemberViewModel, false, true);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("CourseParticipantsViewModel SelectParticipants error : {0}", ex));
            }
        }

        private async void OnAddMemberEvent(object sender, AccountDetail e)
        {
            try
            {
                IsBusy = true;
                // The server change comes first. The local list is updated only on success, and a
                // member whose Id is already listed is not added twice.
                if (await _trainingManager.OperateCoursetMeetingMembers(_courseId, e.Id, MessageOperateType.Add))
                {
                    if (ParticipantsMembers.FirstOrDefault(x => x.Id == e.Id) == null)
                    {
                        ParticipantsMembers.Add(e);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("CourseParticipantsViewModel OnAddMemberEvent error : {0}", ex));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The command parameter must be the user id as a string; any other value, including null,
        /// does nothing.
        /// </summary>
        private async void DeleteParticipants(object obj)
        {
            var userId = obj as string;
            if (userId != null)
            {
                IsBusy = true;
                try
                {
                    // A missing local entry is tolerated: the success hint is shown even if no
                    // matching account was in the list.
                    if (await _trainingManager.OperateCoursetMeetingMembers(_courseId, userId, MessageOperateType.Delete))
                    {
                        var account = ParticipantsMembers.FirstOrDefault(x => x.Id == userId);
                        if (account != null)
                        {
                            ParticipantsMembers.Remove(account);
                        }
                        _uIManager.ShowHintMessage("DeleteSuccess");
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("CourseParticipantsViewModel DeleteCourseAssistant error : {0}", ex));
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
        }
    }
}
