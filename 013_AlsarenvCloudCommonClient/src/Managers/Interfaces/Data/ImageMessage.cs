/*
 * Chat message carrying two storage tokens, one for a preview image and one for the full image,
 * alongside the shared ChatMessage fields.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 图片消息
    /// </summary>
    public class ImageMessage : ChatMessage
    {
        public string  PreviewImageToken { get; }

        public string  ImageToken { get; }

        public ImageMessage(string id, string tableId, string senderId, string content,string  previewImageToken,string imageToken, DateTime time, bool isFromSelf) :base(id, tableId, senderId, content, time, isFromSelf)
        {
            PreviewImageToken = previewImageToken;

            ImageToken = imageToken;
        }
    }
}
