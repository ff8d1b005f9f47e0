/*
 * Holds a chat message's id, chat table id and content together with two prefixes, and builds
 * outgoing strings by putting one prefix in front of the content. Subclasses pass their own prefix
 * pair to the constructor. They use the shared Parse to strip either prefix back off. The static
 * token helpers split a "path/id" token at its single slash.
 */
using System;
using Alsaren.IUS.Common.Utilities.Executors;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    public abstract class MessageBaseParameter : IMessageContentParameter, IIdContext
    {
        public string Key { get; }
        public string SendMessagePrefix { get; }

        /// <summary>
        /// Subclasses can set this, so the content can be replaced after construction; the image
        /// and audio subclasses do this once their tokens are known.
        /// </summary>
        public string Content { get; protected set; }
        public string ChatTableId { get; }
        public string Id { get; }
        protected MessageBaseParameter(string id, string chatTableId, string content, string key, string sendMessagePrefix )
        {
            Id = id;
            ChatTableId = chatTableId;
            Content = content;

            Key = key;
            SendMessagePrefix = sendMessagePrefix;
        }

        public string AddKeyPrefix ()
        {
            return Key + Content;
        }

        public string AddSendTextPrefix()
        {
            return SendMessagePrefix + Content;
        }

        /// <summary>
        /// Tries key first, then prefixKey, and returns the text after whichever one matches, so
        /// "TEXT:hi" with key "TEXT:" gives "hi". When neither matches, result is empty and false
        /// is returned.
        /// </summary>
        protected static bool Parse(string text, string key, string prefixKey, out string result)
        {
            result = string.Empty;
            if(text.StartsWith(key))
            {
                result = text.Substring(key.Length);
                return true;
            }
            if(text.StartsWith(prefixKey))
            {
                result = text.Substring(prefixKey.Length);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 得到古檔Id,格式為 "Storage Server顯示路徑/ContentFileId_ImageToken"
        /// 使用ContentFileId_ImageToken
        /// </summary>
        /// <param name="token">格式為 "Storage Server顯示路径/ContentFileId_ImageToken"</param>
        public static string GetTokenIdFromToken(string token)
        {
            // Only a token with exactly one '/' gives a value: "srv/abc_1" gives "abc_1", while
            // "a/b/c" or a token with no slash gives an empty string.
            var splitPath = token.Split('/');
            return splitPath.Length == 2 ? splitPath[1] : string.Empty;
        }
        /// <summary>
        /// 格式为"Storage Server顯示路径/ContentFileId_ImageToken"
        /// Storage Server顯示路径
        /// </summary>
        /// <param name="token">格式为 "Storage Server顯示路径/ContentFileId_ImageToken"</param>
        public static string GetStorageServerPathFromToken(string token)
        {
            var path = token.Split('/');
            return path.Length == 2 ? path[0] : string.Empty;
        }

    }
}
