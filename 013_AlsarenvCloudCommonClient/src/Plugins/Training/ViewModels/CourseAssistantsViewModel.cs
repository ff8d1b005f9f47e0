/*
 * Keeps one course's list of assistants in step with the training manager. The constructor stores
 * the course id and availability, takes the training and UI managers from AppManager, builds the
 * two commands and starts an unawaited load that fills Assistants from FindCourseAssistantAsync.
 * The select command opens an add-assistant page, and that page's AddAssistantEvent calls
 * AddCourseAssistant, which adds the account on the server and appends it locally only when the
 * result is Success. The delete command takes a user id string, removes the assistant on the
 * server, then drops the matching local entry. Each server call raises IsBusy and clears it in a
 * finally block.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// 课堂助教视图模型
    /// </summary>
    internal class CourseAssistantsViewModel : BasePageViewModel, ICourseAssistantsViewModel
    {
        private ITrainingManager _trainingManager;
        private readonly IUIManager _uiManager;
        private bool _isSearchResultEmpty;
        private string _courseId;
        /// <summary>
        /// Fixed at construction; when it is Auditorium, SelectAssistantAsync allows at most one
        /// assistant.
        /// </summary>
        private CourseAvailability _courseAvailability;

        /// <summary>
        /// 搜索结果是否为空
        /// </summary>
        public bool IsSearchResultEmpty
        {
            get
            {
                return this._isSearchResultEmpty;
            }
            private set
            {
                // Raises PropertyChanged only on a real change, so setting the same value twice
                // notifies once.
                if (this._isSearchResultEmpty != value)
                {
                    this._isSearchResultEmpty = value;
                    this.OnPropertyChanged("IsSearchResultEmpty");
                }
            }
        }

        /// <summary>
        /// 助教集合
        /// </summary>
        public ObservableCollection<AccountDetail> Assistants { get; private set; }

        /// <summary>
        /// 设置助教命令
        /// </summary>
        public ButtonCommand SelectAssistantCommand { get;}

        /// <summary>
        /// 删除助教命令
        /// </summary>
        public ButtonCommand DeleteAssistantCommand { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="courseAvailability"></param>
        public CourseAssistantsViewModel(string courseId, CourseAvailability courseAvailability)
        {
            this._courseId = courseId;
            this._courseAvailability = courseAvailability;
            this.Assistants = new ObservableCollection<AccountDetail>();

            // Both managers are taken once from the AppManager singleton and reused by every
            // command.
            this._trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();

            this.SelectAssistantCommand = new ButtonCommand(SelectAssistantAsync, "AddAssistant");
            this.DeleteAssistantCommand = new ButtonCommand(DeleteCourseAssistant);

            // GetCourseAssistant is async void, so the constructor returns before the server
            // answers and Assistants fills in later.
            this.GetCourseAssistant();
        }

        /// <summary>
        /// 选择助教
        /// </summary>
        /// <param name="obj"></param>
        private async void SelectAssistantAsync(object obj)
        {
            try
            {
                // For example, an Auditorium course that already has 1 assistant shows the
                // NumberAssistants hint and never opens the page, while other availabilities have
                // no cap.
                if (this.Assistants.Count >= 1 && this._courseAvailability == CourseAvailability.Auditorium)
                {
                    this._uiManager.ShowHintMessage("NumberAssistants");
                    return;
                }

                var addAssistantViewModel = new AddAssistantViewModel();
                // A new page view model is built on each click, and its event is what performs the
                // add, once for each account it raises.
                addAssistantViewModel.AddAssistantEvent += this.AddCourseAssistant;
                await this._uiManager.ShowPageAsync<IAddAssistantViewModel>(addAssistantViewModel, false, true);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Select Assistant Async error : {ex}");
            }
        }

        /// <summary>
        /// 添加助教事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void AddCourseAssistant(object sender, AccountDetail e)
        {
            this.IsBusy = true;
            try
            {
                // The server decides the outcome; a null account would throw here and be logged by
                // the catch below.
                var state = await this._trainingManager.AddCourseAssistantAsync(this._courseId, e.Id);

                if (state == AddCourseAssistantState.Success)
                {
                    // The local list grows only on Success, so it mirrors the server, and a
                    // repeated account comes back as UserExist instead of being added twice.
                    this.Assistants.Add(e);
                    return;
                }
                if (state == AddCourseAssistantState.UserExist)
                {
                    this._uiManager.ShowHintMessage("UserNameDuplicated");
                    return;
                }

                if (state == AddCourseAssistantState.PermissionDeniedAsTeacher)
                {
                    this._uiManager.ShowHintMessage("CantAddTeacher");
                    return;
                }

                if (state == AddCourseAssistantState.PermissionDeniedAsGuest)
                {
                    this._uiManager.ShowHintMessage("CantAddGuest");
                    return;
                }

                if (state == AddCourseAssistantState.ParticipantsExist)
                {
                    this._uiManager.ShowHintMessage("CourseAlreadyStarted");
                    return;
                }

                if (state == AddCourseAssistantState.ParticipantsCannotBeAdded)
                {
                    this._uiManager.ShowHintMessage("ParticipantsCannotBeAdded");
                    return;
                }

                // Any state not matched above falls through to this generic hint.
                this._uiManager.ShowHintMessage("OperationFailed");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AddCourseAssistant error : {ex}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// 删除助教
        /// </summary>
        /// <param name="o"></param>
        private async void DeleteCourseAssistant(object o)
        {
            // A parameter that is not a string is ignored, and IsBusy is left untouched.
            if (o is string userId)
            {
                this.IsBusy = true;

                try
                {
                    var isSuccess = await this._trainingManager.DeleteCourseAssistantAsync(this._courseId, userId);

                    if (isSuccess)
                    {
                        // Matches by Id; if the user is not in the local list, nothing is removed
                        // but the success hint is still shown.
                        var accountDetail = this.Assistants.FirstOrDefault(x => x.Id == userId);
                        if (accountDetail != null)
                        {
                            this.Assistants.Remove(accountDetail);
                        }

                        this._uiManager.ShowHintMessage("DeleteSuccess");
                        return;
                    }

                    this._uiManager.ShowHintMessage("OperationFailed");
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"DeleteCourseAssistant error : {ex}");
                }
                finally
                {
                    this.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// 获取该课堂已有助教
        /// </summary>
        private async void GetCourseAssistant()
        {
            this.IsBusy = true;

            try
            {
                var items = await this._trainingManager.FindCourseAssistantAsync(this._courseId);
                // Items are appended to the existing collection without clearing it; a null result
                // would throw in foreach and be caught and logged.
                foreach (AccountDetail item in items)
                {
                    this.Assistants.Add(item);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetCourseAssistant error : {ex}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
        }
    }
}
