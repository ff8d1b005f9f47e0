/*
 * Keeps the course manager's chat panel in step with the server: the member list, the raise-hand
 * queue, the course notice and the mute-all switch. StartToGetMembersFromServer starts a
 * background loop that reloads the first page of members every 30 seconds, or only the online
 * count once there are 20 or more. RefreshMembers and ShowMoreMembers page through the list on
 * demand and share the page index. Manager events are subscribed in the constructor and removed in
 * DoDispose, which also ends the polling loop. Changes to bound collections and properties are
 * passed to the main dispatcher because the background loop and the async methods run on other
 * threads.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// Manager view of a course chat: sets IsManager, and adds member paging, a raise-hand queue,
    /// notice editing and mute-all on top of the member chat view model.
    /// </summary>
    public class CourseManagerChatViewModel : CourseMemberChatViewModel, Community.Interfaces.IChatTablePageViewModel
    {
        /// <summary>
        /// Last notice known to be saved on the server; IsNoticeChanged compares the editor text
        /// against it, and it is only replaced after a successful save or a server notice event.
        /// </summary>
        private string _defaultCourseNotice;
        private string _courseNoticeEditer;
        /// <summary>
        /// Holds the server's total member count, and also picks the polling mode: below PageSize
        /// the loop reloads the member page, otherwise it only asks for the online count.
        /// </summary>
        private int _memberCount = 0;
        private int _raiseHandCount = 0;
        private bool _isAllForbidSpeaking = false;


        private const int PageSize = 20;
        /// <summary>
        /// Page to request next in ShowMoreMembers; RefreshMembers and GetMemebers set it back to
        /// 0, then to 1 when the server reports more members than are loaded.
        /// </summary>
        private int _pageIndex = 0;

        public int MemberCount
        {
            get
            {
                return _memberCount;
            }
            set
            {
                // Notifies only on a real change, so polling the same count every 30 seconds does
                // not refresh bindings.
                if (_memberCount != value)
                {
                    _memberCount = value;
                    OnPropertyChanged(() => MemberCount);
                }
            }
        }

        public int RaiseHandCount
        {
            get
            {
                return _raiseHandCount;
            }
            set
            {
                if (_raiseHandCount != value)
                {
                    _raiseHandCount = value;
                    OnPropertyChanged(() => RaiseHandCount);
                }
            }
        }

        public string CourseNoticeEditer
        {
            get
            {
                return _courseNoticeEditer;
            }
            set
            {
                if (_courseNoticeEditer != value)
                {
                    _courseNoticeEditer = value;
                    // IsNoticeChanged is computed from this field, so it is notified here to keep
                    // the commit state in step with the text.
                    OnPropertyChanged(() => IsNoticeChanged);
                    OnPropertyChanged(() => CourseNoticeEditer);
                }
            }
        }

        public bool IsAllForbidSpeaking
        {
            get
            {
                return _isAllForbidSpeaking;
            }
            // Setting this property from the UI sends the mute or unmute request for all students;
            // server-driven updates write the field directly to avoid sending that request again.
            set
            {
                if (_isAllForbidSpeaking != value)
                {
                    _isAllForbidSpeaking = value;
                    if (_isAllForbidSpeaking)
                    {
                        ForbidSpeakingForAll();
                    }
                    else
                    {
                        CancelForbidSpeakingForAll();
                    }

                    OnPropertyChanged(() => IsAllForbidSpeaking);
                }
            }
        }

        public bool IsNoticeChanged
        {
            get
            {
                return _courseNoticeEditer != _defaultCourseNotice;
            }
        }

        public ObservableCollection<CourseMemberViewModel> Members { get; private set; }

        public ObservableCollection<CourseRaiseHandsMemberViewModel> RaiseHands { get; private set; }

        public ButtonCommand EditNoticeCommand { get; }

        public ButtonCommand ResetNoticeCommand { get; }


        #region Dispose Region

        /// <summary>
        /// Signaled only by DoDispose; the polling loop waits on it for 30 seconds at a time, so
        /// setting it ends the loop without waiting out the current interval.
        /// </summary>
        readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        /// <summary>
        /// Starts signaled so the first poll runs at once; reset while the account logs in again so
        /// polling blocks until the login finishes.
        /// </summary>
        private readonly ManualResetEvent _loginWaitEvent = new ManualResetEvent(true);
        /// <summary>
        /// Guards the rebuild of Members shared by GetMemebers and RefreshMembers.
        /// </summary>
        private readonly object _locker = new object();
        /// <summary>
        /// Checked by the polling loop after it wakes, so a loop held by a relogin stops instead of
        /// polling a disposed view model.
        /// </summary>
        private bool _isDisposing = false;

        public CourseManagerChatViewModel(LocalChatTable chatTable, LocalCourse course, TrainingChatLiveBase trainingChatLiveBase)
             : base(chatTable, course, trainingChatLiveBase)
        {
            // Sets the editor text before the saved copy, so the view starts with the server
            // notice and IsNoticeChanged false once both are set.
            CourseNoticeEditer = course.CourseNotice;
            _defaultCourseNotice = course.CourseNotice;

            IsManager = true;
            IsStudent = false;

            Members = new ObservableCollection<CourseMemberViewModel>();
            RaiseHands = new ObservableCollection<CourseRaiseHandsMemberViewModel>();

            RaiseHandCount = 0;

            EditNoticeCommand = new ButtonCommand(EditNotice, "Commit");
            ResetNoticeCommand = new ButtonCommand(ResetNotice, "Cancel");

            // These handlers keep the view model referenced from the manager events until
            // DoDispose removes them.
            VCloudClientManager.AccountRelogining += OnAccountRelogining;
            VCloudClientManager.AccountRelogin += OnAccountRelogin;

            TrainingManager.CourseNoticeChanged += OnCourseNoticeChanged;
            TrainingManager.AllSpeakingStateChanged += OnAllSpeakingStateChanged;
            TrainingManager.TrainingChatRoom.StudentMemberChanged += OnStudentMemberCollectionChanged;
        }

        /// <summary>
        /// Applies a mute-all change reported by the server. Events for other courses are ignored,
        /// and the student flags and field are updated on the main thread without going through the
        /// property setter.
        /// </summary>
        private void OnAllSpeakingStateChanged(object sender, AllSpeakingStateChangedArgs e)
        {
            if (e.CourseId != CourseId)
            {
                return;
            }
            var value = e.IsAllNoSpeaking;
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                UpdateMemberIsNoSpeaking(value);

                _isAllForbidSpeaking = value;

                OnPropertyChanged(() => IsAllForbidSpeaking);
            });
        }

        /// <summary>
        /// On disconnect, runs the cancel-speaking command of every raise-hand entry so no student
        /// keeps a speaking grant.
        /// </summary>
        protected override void OnDisConnectCancelHangUp()
        {
            foreach (var member in RaiseHands)
            {
                member.CancelStudentSpeakingCommand.Execute(null);
            }
        }

        /// <summary>
        /// Unmutes all students. The request is skipped when no member is muted; an empty member
        /// list is sent with Allow, and local flags are cleared only if the server accepts.
        /// </summary>
        private async void CancelForbidSpeakingForAll()
        {
            try
            {
                if (Members.Any(m => m.IsNoSpeaking))
                {
                    if (await TrainingManager.SetStudentStateAsync(ChatTableId, SpeakingState.Allow, new List<string> { }))
                    {
                        UpdateMemberIsNoSpeaking(false);
                    }
                    else
                    {
                        UiManager.ShowHintMessage("CancelNoSpeakingFailed");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Cancel forbid speaking for all error {ex}");
            }
        }

        /// <summary>
        /// Changes only members whose role is Student; the manager and other roles keep their own
        /// mute flag.
        /// </summary>
        private void UpdateMemberIsNoSpeaking(bool value)
        {
            foreach (var member in Members)
            {
                if (member.CourseRole == CourseRole.Student)
                {
                    member.IsNoSpeaking = value;
                }
            }
        }

        /// <summary>
        /// Works out the mute-all flag from the loaded members: false if any student can speak,
        /// true if all are muted. With no students loaded, the flag keeps its current value.
        /// Example: three students with one unmuted gives false.
        /// </summary>
        private void OnIsAllForbidSpeaking()
        {
            try
            {
                if (Members.Any(m => m.CourseRole == CourseRole.Student))
                {
                    if (Members.Any(m => !m.IsNoSpeaking && m.CourseRole == CourseRole.Student))
                    {
                        // Writes the field and raises the notification directly instead of using
                        // the property setter. The setter would send the mute or unmute request
                        // for all students back to the server for a state that came from it.
                        _isAllForbidSpeaking = false;

                    }
                    else
                    {
                        _isAllForbidSpeaking = true;
                    }
                    OnPropertyChanged(() => IsAllForbidSpeaking);
                }
            }
            catch
            {
                Logger.WriteLineError($"Verification Forbid speaking for all error");
            }
        }

        /// <summary>
        /// Mutes all students when at least one loaded student can still speak. The request carries
        /// the Ids of members whose role is not Student and is sent only when at least one such
        /// member is loaded; local student flags are set only if the server accepts.
        /// </summary>
        private async void ForbidSpeakingForAll()
        {
            try
            {
                if (Members.Any(m => !m.IsNoSpeaking && m.CourseRole == CourseRole.Student))
                {
                    var unNoSpeaking = Members.Where(a => a.CourseRole != CourseRole.Student).Select(a => a.Id);
                    if (unNoSpeaking != null && unNoSpeaking.Count() > 0)
                    {
                        if (await TrainingManager.SetStudentStateAsync(ChatTableId, SpeakingState.NoSpeaking, unNoSpeaking.ToList()))
                        {
                            UpdateMemberIsNoSpeaking(true);
                        }
                        else
                        {
                            UiManager.ShowHintMessage("NoSpeakingFailed");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Forbid speaking for all error {ex}");
            }
        }

        /// <summary>
        /// Keeps the raise-hand queue in step with the chat room's student member list. Removals
        /// are handled first and the method then returns, so an event with both removed and added
        /// items only has its removals applied.
        /// </summary>
        private void OnStudentMemberCollectionChanged(object sender, CollectionChangedArgs<TrainingMember> e)
        {

            if (e.RemovedItems != null && e.RemovedItems.Count() > 0)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    foreach (var trainingMember in e.RemovedItems)
                    {
                        RemoveRaiseHandMember(null, trainingMember);
                    }
                });
                return;
            }

            if (e.AddedItems != null && e.AddedItems.Count() > 0)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    foreach (var trainingMember in e.AddedItems)
                    {
                        AddRaiseHandMember(null, trainingMember);
                    }
                });
                return;
            }
        }

        /// <summary>
        /// Builds a queue entry for the member. It gets the live session when one exists, and while
        /// any entry shows its cancel command, the new entry hides its own speaking command.
        /// </summary>
        private void AddRaiseHandMember(object sender, TrainingMember trainingMember)
        {
            CourseRaiseHandsMemberViewModel memberInfo = new CourseRaiseHandsMemberViewModel(trainingMember);
            if (TrainingChatLiveBase != null)
            {
                memberInfo.TrainingChatLiveBase = TrainingChatLiveBase;
            }
            if (RaiseHands.Any(c => c.CancelStudentSpeakingCommand.IsVisible))
            {
                memberInfo.StudentSpeakingCommand.IsVisible = false;
            }
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                RaiseHands.Add(memberInfo);
                RaiseHandCount++;
            });
        }

        /// <summary>
        /// Matches on MemberId; a member not in the queue is ignored and the count stays the same.
        /// </summary>
        private void RemoveRaiseHandMember(object sender, TrainingMember trainingMember)
        {
            var memberInfo = RaiseHands.FirstOrDefault(c => c.Id == trainingMember.MemberId);
            if (memberInfo != null)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    RaiseHands.Remove(memberInfo);
                    RaiseHandCount--;
                });
            }
        }

        /// <summary>
        /// Starts the polling loop on a thread-pool thread. The do-while runs the first poll at
        /// once, then again each time the 30-second wait on _waitEvent times out.
        /// </summary>
        public void StartToGetMembersFromServer()
        {
            Task.Run(() =>
           {
               do
               {
                   // Blocks here while a relogin is in progress, since OnAccountRelogining resets
                   // the event.
                   if (_loginWaitEvent.WaitOne())
                   {
                       if (_isDisposing == true)
                       {
                           break;
                       }

                       try
                       {
                           IsBusy = true;

                           // Example: after a reload reports 35 members, MemberCount is 35, so
                           // later polls only fetch the online count and leave the loaded list as
                           // it is.
                           if (_memberCount < PageSize)
                           {
                               // Waits for the reconcile, so its exceptions are caught by the try
                               // here and IsBusy is cleared only once the list is updated.
                               GetMemebers().Wait();
                           }
                           else
                           {

                               var count = TrainingManager.GetCourseOnLineMemberCount(CourseId);
                               PlatformManager.MainDispatcher.Invoke(() =>
                               {
                                   MemberCount = count;
                               });
                           }
                       }
                       catch (Exception ex)
                       {
                           Logger.WriteLineError($"Get Members from server error:{ex}");
                       }
                       finally
                       {
                           IsBusy = false;
                       }
                   }
               }
               while (_waitEvent.WaitOne(30000) == false);
           });
        }

        /// <summary>
        /// Reconciles Members with the first page from the server: members missing from the page
        /// are removed, members already present are updated in place, and new ones are added. It
        /// then stores the total, sets the page index, and works out the mute-all flag again. A
        /// null result leaves everything unchanged.
        /// </summary>
        private async Task GetMemebers()
        {
            var memberInfos = await TrainingManager.GetCourseMembersAsync(CourseId, 0 , PageSize);
            if (memberInfos == null) { return; }
            // Serializes the reconcile with RefreshMembers, which rebuilds the same collection
            // under the same lock. The lock is taken on the main thread, where RefreshMembers takes
            // it, so it is never held while waiting for that thread. Members is changed only
            // through the main dispatcher, because it is bound to the UI.
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                lock (_locker)
                {
                    //移除
                    var memberIds = memberInfos.Members.Select(m => m.UserId);
                    // ToList takes a snapshot, so removing items does not change the sequence
                    // being looped over.
                    foreach (var member in Members.Where(m => !memberIds.Contains(m.Id)).ToList())
                    {
                        PlatformManager.MainDispatcher.Invoke(() =>
                        {
                            Members.Remove(member);
                        });
                    }

                    // Lazy query over Members, so it also sees members added earlier in the same
                    // loop.
                    var ids = Members.Select(m => m.Id);
                    //添加
                    foreach (var member in memberInfos.Members)
                    {
                        if (ids.Contains(member.UserId))
                        {
                            var existMember = Members.FirstOrDefault(c => c.Id == member.UserId);

                            PlatformManager.MainDispatcher.Invoke(() =>
                            {
                                existMember?.UpdateMemberInfo(member);
                            });
                        }
                        else
                        {
                            var memberInfo = new CourseMemberViewModel(ChatTableId);
                            memberInfo.UpdateMemberInfo(member);

                            PlatformManager.MainDispatcher.Invoke(() =>
                            {
                                Members.Add(memberInfo);
                            });
                        }
                    }
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        MemberCount = memberInfos.TotalCount;
                    });
                    // Example: 20 members loaded out of a total of 45 sets the next page to 1 for
                    // ShowMoreMembers.
                    if (Members.Count < memberInfos.TotalCount)//Add 分页 前20 条都是同一老师的后就无法获取更多 
                    {
                        _pageIndex = 1;
                    }
                    OnIsAllForbidSpeaking();
                }
            });
        }

        /// <summary>
        /// Sends the edited notice only when it differs from the saved one. On success the edited
        /// text becomes the saved copy, so IsNoticeChanged turns false; on failure both stay as
        /// they were and a hint is shown.
        /// </summary>
        private async void EditNotice(object obj)
        {
            if (_defaultCourseNotice != _courseNoticeEditer)
            {
                if (await TrainingManager.UpdateCourseNoticeAsync(CourseId, _courseNoticeEditer))
                {
                    UiManager.ShowHintMessage("SubmitSuccess");
                    _defaultCourseNotice = _courseNoticeEditer;

                    OnPropertyChanged(() => IsNoticeChanged);
                }
                else
                {
                    UiManager.ShowHintMessage("SaveFailed");
                }
            }
        }

        /// <summary>
        /// Goes through the property setter so the editor and IsNoticeChanged bindings refresh.
        /// </summary>
        private void ResetNotice(object obj)
        {
            CourseNoticeEditer = _defaultCourseNotice;
        }

        /// <summary>
        /// Takes a notice change for this course from the server and replaces both the editor text
        /// and the saved copy, so unsaved edits are dropped.
        /// </summary>
        private void OnCourseNoticeChanged(object sender, CourseNoticeChangedArgs e)
        {
            if (CourseId == e.CourseId)
            {
                CourseNoticeEditer = e.CourseNotice;
                _defaultCourseNotice = e.CourseNotice;
            }
        }


        /// <summary>
        /// Clears and reloads the first page of members, resets the page index, and sets it to 1
        /// when the total exceeds what was loaded. Exceptions are logged, and IsBusy is cleared in
        /// every case.
        /// </summary>
        public async void RefreshMembers()
        {
            try
            {
                IsBusy = true;
                _pageIndex = 0;

                var memberInfos = await TrainingManager.GetCourseMembersAsync(CourseId, _pageIndex, PageSize);
                lock (_locker)
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        Members.Clear();
                    });
                    foreach (var member in memberInfos.Members)
                    {
                        var memberInfo = new CourseMemberViewModel(ChatTableId);
                        memberInfo.UpdateMemberInfo(member);
                        PlatformManager.MainDispatcher.Invoke(() =>
                        {
                            Members.Add(memberInfo);
                        });
                    }
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        MemberCount = memberInfos.TotalCount;
                    });
                    if (Members.Count < memberInfos.TotalCount)//Add 分页 前20 条都是同一老师的后就无法获取更多 
                    {
                        _pageIndex = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"RefreshMembers {ChatTableId}  error {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Loads the page at _pageIndex and adds only members whose Id is not loaded yet. Example:
        /// 20 of 45 loaded with index 1; a page that adds 20 leaves 40 below 45, so the index
        /// becomes 2; after the last 5, 45 is not below 45 and the index stays.
        /// </summary>
        public async void ShowMoreMembers()
        {
            try
            {
                IsBusy = true;

                var memberInfos = await TrainingManager.GetCourseMembersAsync(CourseId, _pageIndex, PageSize);
                foreach (var member in memberInfos.Members)
                {
                    var memberInfo = Members.FirstOrDefault(c => c.Id == member.UserId);
                    if (memberInfo == null)
                    {
                        memberInfo = new CourseMemberViewModel(ChatTableId);
                        memberInfo.UpdateMemberInfo(member);

                        PlatformManager.MainDispatcher.Invoke(() =>
                        {
                            Members.Add(memberInfo);
                        });
                    }
                }
                if (Members.Count < memberInfos.TotalCount)
                {
                    _pageIndex++;
                }
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    MemberCount = memberInfos.TotalCount;
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show More {ChatTableId} mebmers error {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Pauses the polling loop at its next wait until OnAccountRelogin sets the event again.
        /// </summary>
        private void OnAccountRelogining(object sender, EventArgs e)
        {
            _loginWaitEvent.Reset();
        }

        private void OnAccountRelogin(object sender, EventArgs e)
        {
            _loginWaitEvent.Set();
        }

        /// <summary>
        /// Sets the flag before waking the loop, so a loop woken by the login event also stops.
        /// Unsubscribes from the manager events, then signals _waitEvent so the poll wait returns
        /// true and the loop exits.
        /// </summary>
        protected override void DoDispose()
        {
            _isDisposing = true;

            VCloudClientManager.AccountRelogining -= OnAccountRelogining;
            VCloudClientManager.AccountRelogin -= OnAccountRelogin;

            TrainingManager.CourseNoticeChanged -= OnCourseNoticeChanged;
            TrainingManager.AllSpeakingStateChanged -= OnAllSpeakingStateChanged;
            TrainingManager.TrainingChatRoom.StudentMemberChanged -= OnStudentMemberCollectionChanged;
            _waitEvent.Set();
            base.DoDispose();
        }

        #endregion Dispose Region
    }
}
