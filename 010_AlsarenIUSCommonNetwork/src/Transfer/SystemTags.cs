/*
 * Creates and holds the fixed set of system tags used by the transfer messages. SystemTag turns a
 * SystemTagId into a MessageTag whose id is the enum's numeric value and whose name is the member
 * name. SystemTags builds one instance per id, each paired with the transfer type its element is
 * expected to have. It exposes them as static properties that stay null until Initialize has run,
 * and SystemInitializer calls Initialize before registering the tags.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Network.Transfer
{
    internal class SystemTag : MessageTag
    {
        /// <summary>
        /// For example, SystemTagId.SequenceIndex gives id 7 and the name "SequenceIndex".
        /// </summary>
        public SystemTag(SystemTagId tagId, TransferType type) : base((int) tagId, tagId.ToString(), type)
        {
        }
    }

    /// <summary>
    /// Defines all of system tags.
    /// </summary>
    internal class SystemTags
    {
        /// <summary>
        /// Guards Initialize so the tag objects are created only once. Repeated calls keep the same
        /// instances, which code such as SequenceMessage.Convert compares message tags against.
        /// </summary>
        private static bool _initialized;

        public static void Initialize()
        {
            if (!_initialized)
            {
                // Container tags such as Result, TransferMessage, SequenceMessage, Echo and
                // EchoResult are Dictionary-typed. Counts and codes are Integer, tokens and ids
                // are String, and raw payloads are Binary.
                Result = new SystemTag(SystemTagId.Result, TransferType.Dictionary);
                ResultCode = new SystemTag(SystemTagId.ResultCode, TransferType.Integer);
                TransferMessage = new SystemTag(SystemTagId.TransferMessage, TransferType.Dictionary);
                TransferTokenId = new SystemTag(SystemTagId.TransferTokenId, TransferType.String);
                // TransferData and SequenceData are Binary because they hold another message's
                // serialized buffer.
                TransferData = new SystemTag(SystemTagId.TransferData, TransferType.Binary);
                SequenceMessage = new SystemTag(SystemTagId.SequenceMessage, TransferType.Dictionary);
                SequenceCount = new SystemTag(SystemTagId.SequenceCount, TransferType.Integer);
                SequenceIndex = new SystemTag(SystemTagId.SequenceIndex, TransferType.Integer);
                SequenceData = new SystemTag(SystemTagId.SequenceData, TransferType.Binary);
                EchoToken = new SystemTag(SystemTagId.EchoToken, TransferType.String);
                Echo=new SystemTag(SystemTagId.Echo, TransferType.Dictionary);
                EchoResult = new SystemTag(SystemTagId.EchoResult, TransferType.Dictionary);
                Version = new SystemTag(SystemTagId.Version, TransferType.Integer);
                AccountBaseId = new SystemTag(SystemTagId.AccountBaseId, TransferType.String);
                // The flag is set last, after every property has been assigned.
                _initialized = true;
            }
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.Dictionary.</value>
        internal static MessageTag Result { get; private set; }

        /// <summary>
        /// Gets the result code.
        /// </summary>
        /// <value>The result code.Integer.</value>
        internal static MessageTag ResultCode { get; private set; }

        /// <summary>
        /// Gets the transfer message.
        /// </summary>
        /// <value>The transfer message.Dictionary.</value>
        internal static MessageTag TransferMessage { get; private set; }

        /// <summary>
        /// Gets the transfer token identifier.
        /// </summary>
        /// <value>The transfer token identifier.String.</value>
        internal static MessageTag TransferTokenId { get; private set; }

        /// <summary>
        /// Gets the transfer data.
        /// </summary>
        /// <value>The transfer data.Binary.</value>
        internal static MessageTag TransferData { get; private set; }

        /// <summary>
        /// Gets the sequence message.
        /// </summary>
        /// <value>The sequence message.Dictionary.</value>
        internal static MessageTag SequenceMessage { get; private set; }

        /// <summary>
        /// Gets the sequence count.
        /// </summary>
        /// <value>The sequence count.Integer.</value>
        internal static MessageTag SequenceCount { get; private set; }

        /// <summary>
        /// Gets the sequence index.
        /// </summary>
        /// <value>The sequence index.Integer.</value>
        internal static MessageTag SequenceIndex { get; private set; }

        /// <summary>
        /// Gets the sequence data.
        /// </summary>
        /// <value>The sequence data.Binary.</value>
        internal static MessageTag SequenceData { get; private set; }

        /// <summary>
        /// Gets the echo token.
        /// </summary>
        /// <value>The echo token.String.</value>
        internal static MessageTag EchoToken { get; private set; }

        /// <summary>
        /// Gets the echo.
        /// </summary>
        /// <value>The echo.Dictionary.</value>
        internal static MessageTag Echo { get; private set; }

        /// <summary>
        /// Gets the echo result.
        /// </summary>
        /// <value>The echo result.Dictionary.</value>
        internal static MessageTag EchoResult { get; private set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.Integer.</value>
        internal static MessageTag Version { get; private set; }

        /// <summary>
        /// String-typed tag; like the others, it is null until Initialize runs.
        /// </summary>
        internal static MessageTag AccountBaseId { get; private set; }
    }
}
