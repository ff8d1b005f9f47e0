/*
 * Holds the built-in tags the transfer layer uses for results, token-wrapped transfers, sequence
 * pieces, echo and the account field. Each property stays null until Initialize runs, after which
 * SystemInitializer registers them so the reader accepts them.
 */
namespace Alsaren.IUS.Common.Transfer
{
    class SystemTags
    {
        /// <summary>
        /// Set after the first Initialize so that later calls do not replace the instances already
        /// handed to the registry.
        /// </summary>
        private static bool _initialized = false;

        #region 属性

        /// <summary>
        /// 获取Result标签信息。
        /// </summary>
        internal static MessageTag Result { get; private set; }

        /// <summary>
        /// 获取ResultCode标签信息
        /// </summary>
        internal static MessageTag ResultCode { get; private set; }

        /// <summary>
        /// 获取TransferMessage标签信息。
        /// </summary>
        internal static MessageTag TransferMessage { get; private set; }

        /// <summary>
        /// 获取传输令牌ID标签信息。
        /// </summary>
        internal static MessageTag TransferTokenId { get; private set; }


        /// <summary>
        /// 获取传输数据信息
        /// </summary>
        internal static MessageTag TransferData { get; private set; }

        /// <summary>
        /// 获取序列消息标签信息
        /// </summary>
        internal static MessageTag SequenceMessage { get; private set; }

        /// <summary>
        /// 获取序列消息的消息总数标签信息。
        /// </summary>
        internal static MessageTag SequenceCount { get; private set; }

        /// <summary>
        /// 获取序列消息位置序列号标签信息。
        /// </summary>
        internal static MessageTag SequenceIndex { get; private set; }

        /// <summary>
        /// 获取序列消息的实际数据消息标签信息。
        /// </summary>
        internal static MessageTag SequenceData { get; private set; }


        /// <summary>
        /// 获取EchoToken标签信息。
        /// </summary>
        internal static MessageTag EchoToken { get; private set; }

        /// <summary>
        /// 获取Echo消息的标签信息。
        /// </summary>
        internal static MessageTag Echo { get; private set; }

        /// <summary>
        /// 获取EchoResult消息的标签信息。
        /// </summary>
        internal static MessageTag EchoResult { get; private set; }

        /// <summary>
        /// The account a request is sent for, DES-encrypted.
        /// </summary>
        internal static MessageTag AccountBaseId { get; private set; }
        #endregion //End of 属性

        #region 功能方法
        public static void Initialize()
        {
            if(!_initialized)
            {
                // Each tag's type fixes the element its entries must hold. Message rejects, for
                // example, a StringElement under ResultCode, and ResultMessage relies on Result
                // being Dictionary-typed.
                Result = new SystemTag(SystemTagId.Result,TransferType.Dictionary);
                ResultCode = new SystemTag(SystemTagId.ResultCode, TransferType.Integer);

                // Used by TransferMessage: a string token id and the serialized data message as a
                // binary entry.
                TransferMessage = new SystemTag(SystemTagId.TransferMessage, TransferType.Dictionary);
                TransferTokenId = new SystemTag(SystemTagId.TransferTokenId, TransferType.String);
                TransferData = new SystemTag(SystemTagId.TransferData, TransferType.Binary);


                // Used by SequenceMessage: two integer entries for the count and the index, and a
                // binary entry for the serialized piece.
                SequenceMessage = new SystemTag(SystemTagId.SequenceMessage, TransferType.Dictionary);
                SequenceCount = new SystemTag(SystemTagId.SequenceCount, TransferType.Integer);
                SequenceIndex = new SystemTag(SystemTagId.SequenceIndex, TransferType.Integer);
                SequenceData = new SystemTag(SystemTagId.SequenceData, TransferType.Binary);
                EchoToken = new SystemTag(SystemTagId.EchoToken, TransferType.String);
                Echo = new SystemTag(SystemTagId.Echo, TransferType.Dictionary);
                EchoResult = new SystemTag(SystemTagId.EchoResult, TransferType.Dictionary);
                // Entry written by Message.SetAccountBaseId and read back by Message.GetAccountId.
                AccountBaseId = new SystemTag(SystemTagId.AccountBaseId, TransferType.String);

                _initialized = true;
            }
        }
        #endregion //End of 功能方法
    }
}
