/*
 * Keeps one course's list of guest accounts in step with the training manager, in the same way the
 * assistant view model handles assistants but with no limit on count. The constructor takes the
 * managers from AppManager, builds the select and delete commands and starts an unawaited load of
 * Guests. The select command opens an add-guest page whose event calls AddCourseGuest, and the
 * delete command takes a user id string. Each server call raises IsBusy and clears it in a finally
 * block.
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
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    internal class CourseGuestsViewModel : BasePageViewModel, ICourseGuestsViewModel
    {
        private ITrainingManager _trainingManager;
        private string _courseId;
        private readonly IUIManager _uiManager;
        
        // 偷窥人员集合
        public ObservableCollection<AccountDetail> Guests { get; private set; }

        public ButtonCommand SelectGuestCommand { get; }

        public ButtonCommand DeleteGuestCommand { get; }
       
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="courseId"></param>
        public CourseGuestsViewModel(string courseId)
        {
            this._courseId = courseId;
            this.Guests = new ObservableCollection<AccountDetail>();

            this._trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
          
            this.SelectGuestCommand = new ButtonCommand(SelectGuestAsync, "AddGuest");
            this.DeleteGuestCommand = new ButtonCommand(DeleteCourseGuest);

           
            // GetCourseGuest is async void, so the constructor returns before Guests is filled.
            this.GetCourseGuest();
        }

        /// <summary>
        /// 选择偷窥人员
        /// </summary>
        /// <param name="obj"></param>
        private async void SelectGuestAsync(object obj)
        {
            try
            {
                // A new page view model is built on each click, and its AddGuestEvent performs the
                // add, once for each account it raises.
                var  AddGuestViewModel = new AddGuestViewModel();
                AddGuestViewModel.AddGuestEvent += this.AddCourseGuest;
                await this._uiManager.ShowPageAsync<IAddGuestViewModel>(AddGuestViewModel, false, true);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Select Guest Async error : {ex}");
            }
        }

        /// <summary>
        /// 添加偷窥人员事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void AddCourseGuest(object sender, AccountDetail e)
        {
            this.IsBusy = true;
            try
            {
                // The server decides the outcome; a null account throws here and is logged by the
                // catch.
                var state = await this._trainingManager.AddCourseGuestAsync(this._courseId, e.Id);

                if (state == AddCourseGuestState.Success)
                {
                    // Only a Success result changes the local list, so it mirrors the server and
                    // duplicates come back as UserExist.
                    this.Guests.Add(e);
                    return;
                }

                if (state == AddCourseGuestState.UserExist)
                {
                    this._uiManager.ShowHintMessage("UserNameDuplicated");
                    return;
                }

                if (state == AddCourseGuestState.PermissionDeniedAsTeacher)
                {
                    this._uiManager.ShowHintMessage("CantAddTeacher");
                    return;
                }

                if (state == AddCourseGuestState.PermissionDeniedAsAssistant)
                {
                    this._uiManager.ShowHintMessage("CantAddAssistant");
                    return;
                }

                if (state == AddCourseGuestState.ParticipantsExist)
                {
                    this._uiManager.ShowHintMessage("CourseAlreadyStarted");
                    return;
                }

                // Any state not matched above, ParticipantsCannotBeAdded included, gets this
                // generic hint.
                this._uiManager.ShowHintMessage("OperationFailed");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AddCourseGuest error : {ex}");
            }
            finally
            {
                this.IsBusy = false;
                this.IsBusy = false;

            }
        }

        /// <summary>
        /// 删除偷窥人员
        /// </summary>
        /// <param name="o"></param>
        private async void DeleteCourseGuest(object o)
        {
            // A parameter that is not a string is ignored, and IsBusy is left untouched.
            if (o is string userId)
            {
                this.IsBusy = true;

                try
                {
                    var isSuccess = await this._trainingManager.DeleteCourseGuestAsync(this._courseId, userId);

                    if (isSuccess)
                    {
                        // Matches by Id; if the guest is not in the local list, the success hint
                        // is still shown.
                        var accountDetail = this.Guests.FirstOrDefault(x => x.Id == userId);
                        if (accountDetail != null)
                        {
                            this.Guests.Remove(accountDetail);
                        }

                        this._uiManager.ShowHintMessage("DeleteSuccess");
                        return;
                    }

                    this._uiManager.ShowHintMessage("OperationFailed");
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"DeleteCourseGuest error : {ex}");
                }
                finally
                {
                    this.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// 获取该课堂已有偷窥人员
        /// </summary>
        private async void GetCourseGuest()
        {
            this.IsBusy = true;
            try
            {
                var items = await this._trainingManager.FindCourseGuestAsync(this._courseId);
                // Results are appended without clearing the list; a null result would throw in
                // foreach and be logged.
                foreach (AccountDetail item in items)
                {
                    this.Guests.Add(item);
                }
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

        /// <summary>
        /// Only delegates to the base disposal.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
        }
    }
}
