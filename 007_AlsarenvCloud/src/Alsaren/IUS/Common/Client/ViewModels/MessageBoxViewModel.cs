/*
 * Builds a message box page whose buttons depend on the chosen button set. The constructor stores
 * the custom labels and then creates the commands once. Each button handler records a
 * MessageBoxResult and raises the close request, so listeners on ClosedRequest can read Result.
 * Empty custom labels fall back to built-in ones, and the first button created always has Cancel
 * style.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Enums;

namespace Alsaren.IUS.Common.Client.ViewModels
{
    public class MessageBoxViewModel : ModalPageViewModel
    {
        private readonly string _negativeText;
        private readonly string _positiveText;
        private readonly string _minimizedText;
        private readonly List<ButtonCommand> _commands;

        /// <summary>
        /// Changing this after construction only raises a notification; Commands keep the set built
        /// in the constructor.
        /// </summary>
        private MessageBoxButtonEnum _messageBoxButtonEnum;
        private string _message;
        private string _title;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged(() => Title);
            }
        }  
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged(() => Message);
            }
        }

        public IReadOnlyList<ButtonCommand> Commands => _commands;

        public MessageBoxButtonEnum MessageBoxButtonEnum
        {
            get => _messageBoxButtonEnum;
            set
            {
                _messageBoxButtonEnum = value;
                OnPropertyChanged(() => MessageBoxButtonEnum);
            }
        }

        /// <summary>
        /// Hides the inherited ModalPageViewModel Result; the button handlers here set only this
        /// MessageBoxResult.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        public MessageBoxViewModel(string title, string message, MessageBoxButtonEnum messageBoxButtonEnum, string negativeText = "", string positiveText = "", string minimizedText = "")
        {
            Title = title;
            Message = message;
            _negativeText = negativeText;
            _positiveText = positiveText;
            _minimizedText = minimizedText;

            // Set through the field so no notification fires while the object is still being
            // built; the label fields above must be assigned before CreateCommands reads them.
            _messageBoxButtonEnum = messageBoxButtonEnum;
            _commands = new List<ButtonCommand>();

            CreateCommands(_messageBoxButtonEnum);
        }

        private void CreateCommands(MessageBoxButtonEnum buttonType)
        {
            // Any enum value not listed leaves Commands empty.
            switch (buttonType)
            {
                case MessageBoxButtonEnum.Ok:
                    {
                        // The single button of the Ok set takes its label from the negative text,
                        // not the positive one, and carries Cancel style.
                        string okText = string.IsNullOrEmpty(_negativeText) ? "OK" : _negativeText;
                        _commands.Add(new ButtonCommand(OnOkCommandExecute) { Description = okText, Style = ButtonStyle.Cancel });
                        break;
                    }
                case MessageBoxButtonEnum.OkCancel:
                    {
                        // Example: an empty negativeText and a positiveText of "Save" yield
                        // buttons "Cancel" then "Save"; the first reports Cancel and the second
                        // Ok.
                        string cancelText = string.IsNullOrEmpty(_negativeText) ? "Cancel" : _negativeText;
                        string okText = string.IsNullOrEmpty(_positiveText) ? "OK" : _positiveText;
                        _commands.Add(new ButtonCommand(OnCancelCommandExecute) { Description = cancelText, Style = ButtonStyle.Cancel });
                        _commands.Add(new ButtonCommand(OnOkCommandExecute) { Description = okText });
                        break;
                    }
                case MessageBoxButtonEnum.YesNo:
                    {
                        string cancelText = string.IsNullOrEmpty(_negativeText) ? "No" : _negativeText;
                        string okText = string.IsNullOrEmpty(_positiveText) ? "Yes" : _positiveText;
                        _commands.Add(new ButtonCommand(OnNoCommandExecute) { Description = cancelText, Style = ButtonStyle.Cancel });
                        _commands.Add(new ButtonCommand(OnYesCommandExecute) { Description = okText });
                        break;
                    }
                case MessageBoxButtonEnum.YesNoMinimized:
                    {
                        // Defaults here are Cancel, Offline and OK; the middle button reports
                        // Minimized, while the outer two report No and Yes despite their labels.
                        string cancelText = string.IsNullOrEmpty(_negativeText) ? "Cancel" : _negativeText;
                        string minimizedText = string.IsNullOrEmpty(_minimizedText) ? "Offline" : _minimizedText;
                        string okText = string.IsNullOrEmpty(_positiveText) ? "OK" : _positiveText;

                        _commands.Add(new ButtonCommand(OnNoCommandExecute) { Description = cancelText, Style = ButtonStyle.Cancel });
                        _commands.Add(new ButtonCommand(OnMinimizedWindow) { Description = minimizedText });
                        _commands.Add(new ButtonCommand(OnYesCommandExecute) { Description = okText });
                        break;
                    }
            }
        }

        private void OnMinimizedWindow(object obj)
        {
            // Result is set before OnClosedRequest so ClosedRequest handlers already see the
            // choice.
            Result = MessageBoxResult.Minimized;
            OnClosedRequest();
        }

        private void OnOkCommandExecute(object e)
        {
            Result = MessageBoxResult.Ok;
            OnClosedRequest();
        }

        private void OnCancelCommandExecute(object e)
        {
            Result = MessageBoxResult.Cancel;
            OnClosedRequest();
        }

        private void OnYesCommandExecute(object e)
        {
            Result = MessageBoxResult.Yes;
            OnClosedRequest();
        }

        private void OnNoCommandExecute(object e)
        {
            Result = MessageBoxResult.No;
            OnClosedRequest();
        }
    }
}
