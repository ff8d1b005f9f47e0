/*
 * Gives a course assistant the student live page plus manual recording. The constructor marks the
 * chatting role as Assistant, switches off AutoRecord on the inherited _studentLive, and creates
 * commands to toggle recording and to open the local recordings folder. The inherited _isRecording
 * flag tracks a manual recording, and RecordCommand's description flips between CourseRecord and
 * StopRecord to match it. Stopping a recording, whether by the command or by closing the page,
 * first asks the user, and closing while recording goes ahead only on Yes.
 */
using System;
using System.Diagnostics;
using System.IO;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    class AssistantCourseLivePageViewModel :
        AbstractCourseStudentPageViewModel, IAssistantCourseLivePageViewModel
    {
        public ButtonCommand OpenFolderCommand { get; }

        public ButtonCommand RecordCommand { get; }

        public AssistantCourseLivePageViewModel()
        {
            TrainningRoleTypeInChatting=TrainningRoleTypeInChatting.Assistant;

            // With AutoRecord off, recording on this page is driven through RecordCommand and the
            // _isRecording flag.
            _studentLive.AutoRecord = false;

            OpenFolderCommand = new ButtonCommand(OnOpenFolder, "OpenFolder");

            RecordCommand = new ButtonCommand(OnRecord, "CourseRecord");
        }

        /// <summary>
        /// Builds a Recorder folder under the account folder, creates it on first use, then
        /// launches explorer.exe on it, which needs a Windows shell to be present.
        /// </summary>
        private void OnOpenFolder(object arg)
        {
            var path = Path.Combine(PlatformManager.AccountIdFolder, "Recorder");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            Process.Start("explorer.exe", path);
        }

        /// <summary>
        /// Toggles recording. Nothing happens while CurrentCourse is null. When not recording it
        /// starts at once; when recording it asks first and stops only on Yes.
        /// </summary>
        private async void OnRecord(object arg)
        {
            if (CurrentCourse == null)
            {
                return;
            };
            if (!_isRecording)
            {
                try
                {
                    _studentLive.Record();
                    // Reached only when Record did not throw, so a failed start leaves the page
                    // not recording and the button reading CourseRecord.
                    _isRecording = true;
                    RecordCommand.Description = "StopRecord";
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Recorder live Record comes exception ex:{ex}");
                }
            }
            else
            {
                // Answering No leaves the recording running and the description at StopRecord.
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                var result = await uiManager.ShowMessageBoxAsync(
                     "Prompt",
                     "StopRecorder",
                     MessageBoxButtonEnum.YesNo,
                     uiManager.GetCachedPage(typeof(IAssistantCourseLivePageViewModel)));
                if (result == MessageBoxResult.Yes)
                {
                    _studentLive.StopRecord();
                    _isRecording = false;
                    RecordCommand.Description = "CourseRecord";
                }
            }
        }

        /// <summary>
        /// Acts only while a manual recording is on. start true calls Record on the given live
        /// object, and false calls StopRecord; otherwise the call does nothing.
        /// </summary>
        private void AutoRecordLive(RecordLive recordLive, bool start)
        {
            if (_isRecording)
            {

                if (start)
                {
                    recordLive.Record();
                }
                else
                {
                    recordLive.StopRecord();
                }
            }

        }

        /// <summary>
        /// Shows an OK-only notice that the course ended, and closes the page through
        /// OnExecuteClose once it is acknowledged.
        /// </summary>
        protected override async void ShowSelectClose()
        {
            var result = await UiManager.ShowMessageBoxAsync(
                    "Prompt",
                    "CourseHasEnded",
                    MessageBoxButtonEnum.Ok,
                    UiManager.GetCachedPage(typeof(IAssistantCourseLivePageViewModel)));
            if (result == MessageBoxResult.Ok)
            {
                OnExecuteClose(null);
            }
        }

        /// <summary>
        /// While recording, the base close runs only after the user agrees to stop. A No answer
        /// keeps both the page and the recording alive. Errors from the prompt or the stop are
        /// logged and the page stays open.
        /// </summary>
        protected override async void OnClosedRequest()
        {
            try
            {
                if (_isRecording)
                {

                    var result = await UiManager.ShowMessageBoxAsync(
                        "Prompt",
                        "StopRecorder",
                        MessageBoxButtonEnum.YesNo,
                        UiManager.GetCachedPage(typeof(IAssistantCourseLivePageViewModel)));
                    if (result == MessageBoxResult.Yes)
                    {
                        _studentLive.StopRecord();
                        _isRecording = false;
                        RecordCommand.Description = "CourseRecord";
                        // Called after the recording state and description are reset, so the page
                        // closes in a not-recording state.
                        base.OnClosedRequest();
                    }
                }
                else
                {
                    base.OnClosedRequest();
                } 
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Student live page OnClosed error:{ex}");
            }
        }
        protected override void DoDispose()
        {
            base.DoDispose();
        }
    }
}
