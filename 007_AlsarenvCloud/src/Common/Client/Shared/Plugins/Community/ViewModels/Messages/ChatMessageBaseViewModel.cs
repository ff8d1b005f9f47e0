/*
 * Holds what every chat message view model shares: the chat table it belongs to, its message id
 * and its time. Message id and time raise a change notification only when the new value differs,
 * and only derived classes can change them.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages
{
    internal class ChatMessageBaseViewModel : ViewModel
    {
        public string TableId { get; }

        private string _messageId;
        public string MessageId
        {
            get => _messageId;
            protected set
            {
                if (_messageId != value)
                {
                    _messageId = value;
                    this.OnPropertyChanged(nameof(MessageId));
                }
            }
        }

        private DateTime _time;
        public DateTime Time
        {
            get => _time;
            protected set
            {
                if (_time != value)
                {
                    _time = value;
                    this.OnPropertyChanged(nameof(Time));
                }
            }
        } 

        /// <summary>
        /// These assignments go through the setters, so a non-default id or time already raises a
        /// change notification during construction.
        /// </summary>
        protected ChatMessageBaseViewModel(string tableId, string messageId, DateTime time)
        {
            this.MessageId = messageId;
            this.Time = time;
            this.TableId = tableId;
        }
    }
}
