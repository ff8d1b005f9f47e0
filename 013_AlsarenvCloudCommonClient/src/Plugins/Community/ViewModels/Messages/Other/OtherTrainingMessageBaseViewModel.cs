/*
 * Base for received training-session messages. It adds a "NoSpeaking" button command, visible only
 * when the constructor's flag allows it. The command sets the sender of this message to the
 * NoSpeak state in this message's table through ITrainingManager, and shows a hint for success or
 * failure.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    using Managers;
    using Managers.Interfaces;
    using Protocol.Infrastructures;
    using global::System;
    using IUS.Common.Log;
    using IUS.Common.Client.ViewModels;

    public abstract class OtherTrainingMessageBaseViewModel : UserMessageBaseViewModel
    {
        public ButtonCommand ForbidSpeakingCommand { get; }

        public OtherTrainingMessageBaseViewModel(string tableId, string messageId, DateTime time, string userId, string userName, bool canForbidSpeaking) :
            base(tableId, messageId, time, userId, userName, null)
        {
            ForbidSpeakingCommand = new ButtonCommand(ForbidSpeaking, "NoSpeaking")
            {
                IsVisible = canForbidSpeaking
            };
        }

        /// <summary>
        /// This is async void, so the catch below handles every exception. A failure there is only
        /// logged, with no hint to the user.
        /// </summary>
        private async void ForbidSpeaking(object obj)
        {
            try
            {
                var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                // A false result means the manager refused the change, and the failure hint is
                // shown.
                if (await trainingManager.SetStudentStateAsync(TableId, SpeakingState.NoSpeak, UserId))
                {
                    uiManager.ShowHintMessage("NoSpeakingSuccess");
                }
                else
                {
                    uiManager.ShowHintMessage("NoSpeakingFailed");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Forbid speaking for {UserId} error {ex}");
            }
        }
    }
}
