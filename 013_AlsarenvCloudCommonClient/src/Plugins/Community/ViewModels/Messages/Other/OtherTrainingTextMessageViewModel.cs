/*
 * Shows a received text message in a training session. It combines the parsed text with the base
 * class's forbid-speaking command. Text stays null when the content does not parse.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    using Interfaces;
    using IUS.Common.Client.ViewModels;
    using Managers;
    using Managers.Interfaces.Data;

    public class OtherTrainingTextMessageViewModel : OtherTrainingMessageBaseViewModel, ITextMessageViewModel
    {
        private string _text;

        public string Text
        {
            get => _text;

            protected set
            {
                if (_text == value)
                {
                    return;
                }

                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// The property hides the base property but returns the same command instance, so a binding
        /// through either type reaches one command.
        /// </summary>
        public new ButtonCommand ForbidSpeakingCommand => base.ForbidSpeakingCommand;

        public OtherTrainingTextMessageViewModel(LocalMessage message, string userId, string userName, bool canForbidSpeaking) :
            base(message.TableId, message.Id, message.UpdateTime, userId, userName, canForbidSpeaking)
        {
            if (Managers.vCloudClient.TextMessageParameter.TryParseContent(message.Content, out string text))
            {
                Text = text;
            }
        }
    }
}
