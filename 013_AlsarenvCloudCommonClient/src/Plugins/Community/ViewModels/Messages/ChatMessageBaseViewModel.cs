/*
 * Base view model for one chat message: it holds the message's chat table id, message id and time.
 * The id and time raise change notifications through guarded protected setters that subclasses can
 * reuse.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages
{
    using global::System;

    public class ChatMessageBaseViewModel : IUS.Common.Client.ViewModels.ViewModel
    {
        private string _messageId;

        private DateTime _time;

        public string TableId { get; }

        public string MessageId
        {
            get => _messageId;

            protected set
            {
                // Unchanged values return early, so bound views are notified only on a real
                // change.
                if (_messageId == value)
                {
                    return;
                }

                _messageId = value;
                OnPropertyChanged(nameof(MessageId));
            }
        }

        public DateTime Time
        {
            get => _time;

            protected set
            {
                if (_time == value)
                {
                    return;
                }

                _time = value;
                OnPropertyChanged(nameof(Time));
            }
        }

        protected ChatMessageBaseViewModel(string tableId, string messageId, DateTime time)
        {
            // These assignments go through the protected setters, so any value that differs from
            // the field's default already raises a notification during construction.
            MessageId = messageId;
            Time = time;
            TableId = tableId;
        }
    }
}
