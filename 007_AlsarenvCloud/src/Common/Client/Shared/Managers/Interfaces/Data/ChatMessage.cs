/*
 * Defines immutable chat message records: an abstract base holds the table id, message id, sender,
 * content, time and whether the message is from the current user, and each subclass adds its own
 * payload, set once in its constructor.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public abstract class ChatMessage : IChatMessage
    {
        public string TableId { get; }
        public string Id { get; }
        public string SenderId { get; }
        public string Content { get; }
        public DateTime Time { get; }
        public bool IsFromSelf { get; }

        protected ChatMessage(string id, string tableId, string senderId, string content, DateTime time, bool isFromSelf)
        {
            Id = id;
            TableId = tableId;
            SenderId = senderId;
            Content = content;
            Time = time;
            IsFromSelf = isFromSelf;
        }
    }

    public class TextMessage : ChatMessage
    {
        public string Text { get; }

        public TextMessage(string id, string tableId, string senderId, string content, string text, DateTime time, bool isFromSelf)
            : base(id, tableId, senderId, content, time, isFromSelf)
        {
            Text = text;
        }
    }

    /// <summary>
    /// Keeps two tokens, one for the preview image and one for the full image, both as given.
    /// </summary>
    public class ImageMessage : ChatMessage
    {
        public string PreviewImageToken { get; }

        public string ImageToken { get; }

        public ImageMessage(string id, string tableId, string senderId, string content, string previewImageToken, string imageToken, DateTime time, bool isFromSelf)
            : base(id, tableId, senderId, content, time, isFromSelf)
        {
            PreviewImageToken = previewImageToken;
            ImageToken = imageToken;
        }
    }

    /// <summary>
    /// Has no access modifier, so it is internal to its assembly while the other message types are
    /// public.
    /// </summary>
    class AudioMessage : ChatMessage
    {
        public string AudioToken { get; }
        public int DurationInSeconds { get; }
        public AudioMessage(string id, string tableId, string senderId, string content, string audioToken, string durationInSeconds, DateTime time, bool isFromSelf)
            : base(id, tableId, senderId, content, time, isFromSelf)
        {
            AudioToken = audioToken;
            // A duration that is null or not a whole number leaves DurationInSeconds at 0: "12"
            // gives 12, "12.5" gives 0.
            if (int.TryParse(durationInSeconds, out int duration))
            {
                DurationInSeconds = duration;
            }
        }
    }

    /// <summary>
    /// Adds nothing to TextMessage; only the runtime type tells a system message apart from a text
    /// message.
    /// </summary>
    public class SytemMessage : TextMessage
    {
        public SytemMessage(string id, string tableId, string senderId, string content, string text, DateTime time, bool isFromSelf)
            : base(id, tableId, senderId, content, text, time, isFromSelf)
        {
        }
    }
}
