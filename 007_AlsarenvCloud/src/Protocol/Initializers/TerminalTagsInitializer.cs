/*
 * Registers a smaller set of tag id types once, for the terminal side. The flag is set only after
 * RegisterTags returns, and an exception reaches the caller, leaving the flag false.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Initializers
{
    internal class TerminalTagsInitializer
    {
        private static bool _initialized;

        /// <summary>
        /// Readonly, so the array reference cannot be replaced; it holds a subset of the client and
        /// server lists.
        /// </summary>
        private static readonly Type[] registerTypes = new[] {
                typeof(CommandWriteLogTagsId),
                typeof(CommonTagId),
                typeof(UpgradeTagId),
                typeof(LoginTagId),
                typeof(StorageTagId),
                typeof(TerminalVideoTagId),
                typeof(TerminalTagId),
                typeof(WorkOrderTagId),
                typeof(ReportTagId),
                typeof(AfterSalesTagId),
                typeof(LiveVideoTagId),
                typeof(AssignTerminalTagId),
                typeof(TerminalTeachingTagId),
                typeof(RtcChatLiveTagId),
                typeof(ChatTagId)
            };

        internal static void Initialize()
        {
            if (!_initialized)
            {
                TransferMessageHelper.RegisterTags(registerTypes);
                _initialized = true;
            }
        }
    }
}
