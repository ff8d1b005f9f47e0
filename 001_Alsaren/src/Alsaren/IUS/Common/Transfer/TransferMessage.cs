/*
 * Wraps a data message with a transfer token id so the two ends can pair messages by token. The
 * data message is serialized into a binary entry when sent and decoded again on receipt. Convert
 * turns a received buffer into a TransferMessage. It returns null when decoding fails, when
 * construction fails or when the message has another tag, and it logs the first two.
 */
using System;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 表示带传输令牌的消息，用于两个通讯端传输时使用。使用TransferToken和Data组成，主要用于数据传输流程中的令牌配对。
    /// </summary>
    sealed class TransferMessage : DictionaryMessage
    {
        #region 属性

        /// <summary>
        /// 获取信息的传输令牌。
        /// </summary>
        public TransferToken Token { get; }

        /// <summary>
        /// 获取消息的数据信息。
        /// </summary>
        public Message Data { get; }
        #endregion //End of 属性

        #region 构造
        /// <summary>
        /// 构造函数，初始化消息的传输令牌以及数据消息。
        /// </summary>
        /// <param name="token">消息的传输令牌。</param>
        /// <param name="data">消息的数据消息。</param>
        public TransferMessage(TransferToken token, Message data)
            : base(SystemTags.TransferMessage)
        {
            this.Token = token;
            this.Data = data;
            
            // Only the token's Id is sent; the receiving side rebuilds a TransferToken from it.
            var tokenIdElement = new Message(SystemTags.TransferTokenId, new StringElement(this.Token.Id));
            this.AddMessage(tokenIdElement);

            // data is serialized once here, so later changes to its scalar values are not in the
            // entry.
            var dataBuffer = data.GetBuffer();
            var dataElement = new Message(SystemTags.TransferData, new BufferElement(dataBuffer));
            this.AddMessage(dataElement);
        }
        #endregion //End of 构造

        #region 私有构造

        private TransferMessage(Message message)
            : base(message)
        {
            var tokenId = this.GetElement<StringElement>(SystemTags.TransferTokenId).Value;
            this.Token = new TransferToken(tokenId);

            var dataBuffer = this.GetElement<BufferElement>(SystemTags.TransferData);
            this.Data = Message.FromBuffer(dataBuffer.Value);
        }
        #endregion
        #region 功能方法
        internal static TransferMessage Convert(IBuffer buffer)
        {
            Message message = null;
            try
            {
                // A malformed buffer or an unregistered tag is logged and leaves message null, so
                // null is returned.
                message = Message.FromBuffer(buffer);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get message from buffer failed:{ex}");
            }

            if (message != null)
            {
                // A decoded message with any other tag returns null without a log entry.
                if (message.Tag != SystemTags.TransferMessage)
                {
                    return null;
                }

                TransferMessage transferMessage = null;
                try
                {
                    transferMessage = new TransferMessage(message);
                }
                catch (Exception ex)
                {
                    // The element's type and text go into the log to show what arrived under the
                    // TransferMessage tag but could not be rebuilt.
                    string elementType = message.Element == null ? "null" : message.Element.TransferType.ToString();
                    string msg = message.Element?.ToString();
                    Logger.WriteLineError($"Convert TransferMessage failed:{ex},Message Element:{elementType}, Message:{msg}");
                }
                return transferMessage;
            }

            return null;
        }
        #endregion //End of 功能方法
    }
}
