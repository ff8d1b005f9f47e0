/*
 * Defines the built-in message tags of the transfer layer. Each one is a MessageTag whose numeric
 * id and name both come from a SystemTagId value, paired with the TransferType its element uses.
 * The tags are static properties that stay null until Initialize creates them once.
 */
using System;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// Builds a MessageTag from an enum value: its numeric value becomes the id and its name
    /// becomes the tag name.
    /// </summary>
    internal class SystemTag : MessageTag
    {
        /// <summary>
        /// For example, SystemTagId.Result yields the name "Result" and the integer value of that
        /// enum member as its id.
        /// </summary>
        public SystemTag(SystemTagId tagId, TransferType type)
            : base((int)tagId, tagId.ToString(), type)
        {
        }
    }

    /// <summary>
    /// The setters are private, so Initialize is the only place the tags get assigned.
    /// </summary>
    internal class SystemTags
    {
        #region Message tags

        internal static MessageTag Result { get; private set; }  //结果

        internal static MessageTag ResultCode { get; private set; } //结果代码

        internal static MessageTag TransferMessage { get; private set; }//传送的消息

        internal static MessageTag TransferTokenId { get; private set; } //传输的Token的ID

        internal static MessageTag TransferData { get; private set; }//传输的数据

        internal static MessageTag SequenceMessage { get; private set; }//传输的序列的消息

        internal static MessageTag SequenceCount { get; private set; }//传输的序列的统计

        internal static MessageTag SequenceIndex { get; private set; }//序列的索引

        internal static MessageTag SequenceData { get; private set; }//传输的序列中包含的数据

        internal static MessageTag EchoToken { get; private set; }//reply字段中传输的Token

        internal static MessageTag Echo { get; private set; }

        internal static MessageTag EchoResult { get; private set; }//echo的结果

        #endregion

        /// <summary>
        /// 判断是否已经初始化
        /// </summary>
        private static bool _initialized;

        //对MessageTag进行了初始化

        public static void Initialize()
        {
            // Later calls keep the first set of objects, which matters because some code compares
            // tags by reference.
            if (!_initialized)
            {
                // Container tags use Dictionary, while leaf values use Integer, String or Binary
                // to match the element each carries.
                Result = new SystemTag(SystemTagId.Result, TransferType.Dictionary);
                ResultCode = new SystemTag(SystemTagId.ResultCode, TransferType.Integer);

                TransferMessage = new SystemTag(SystemTagId.TransferMessage, TransferType.Dictionary);
                TransferTokenId = new SystemTag(SystemTagId.TransferTokenId, TransferType.String);
                TransferData = new SystemTag(SystemTagId.TransferData, TransferType.Binary);

                SequenceMessage = new SystemTag(SystemTagId.SequenceMessage, TransferType.Dictionary);
                SequenceCount = new SystemTag(SystemTagId.SequenceCount, TransferType.Integer);
                SequenceIndex = new SystemTag(SystemTagId.SequenceIndex, TransferType.Integer);
                SequenceData = new SystemTag(SystemTagId.SequenceData, TransferType.Binary);

                EchoToken = new SystemTag(SystemTagId.EchoToken, TransferType.String);
                Echo = new SystemTag(SystemTagId.Echo, TransferType.Dictionary);
                EchoResult = new SystemTag(SystemTagId.EchoResult, TransferType.Dictionary);

                // Set after all tags exist, so an exception before this point lets a later call
                // try again.
                _initialized = true;
            }
        }
    }
}
