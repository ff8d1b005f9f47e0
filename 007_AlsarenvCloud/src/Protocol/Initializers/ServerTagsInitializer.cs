/*
 * Registers the server's list of tag id types with TransferMessageHelper once. Unlike the client
 * initializer, it has no try/catch, so an exception from RegisterTags reaches the caller and
 * leaves _initialized false for a later retry.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Initializers
{
    internal class ServerTagsInitializer
    {
        private static bool _initialized;
        internal static void Initialize()
        {
            if (!_initialized)
            {
                TransferMessageHelper.RegisterTags(_registerTypes);
                _initialized = true;
            }
        }

        /// <summary>
        /// The same types as the client list except FrontPageTagId, with StatisticsTagId listed
        /// before OrderFormTagId.
        /// </summary>
        private static Type[] _registerTypes = new[] {
                typeof(VideoTagId),
                typeof(CommandWriteLogTagsId),
                typeof(LogTagId),
                typeof(UpgradeTagId),
                typeof(CommonTagId),
                typeof(LoginTagId),
                typeof(AccountTagId),
                typeof(StorageTagId),
                typeof(ChatTagId),
                typeof(AddressBookTagId),
                typeof(AdminTagId),
                typeof(TerminalVideoTagId),
                typeof(AssignTerminalTagId),
                typeof(LiveVideoTagId),
                typeof(AccountTagId),
                typeof(RemedicalTagId),
                typeof(TerminalTagId),
                typeof(DisplayTagId),
                typeof(WorkOrderTagId),
                typeof(ReportTagId),
                typeof(AfterSalesTagId),
                typeof(RegisterAccountTagId),
                typeof(TrainingTagId),
                typeof(TimeTagId),
                typeof(APITagId),
                typeof(LiveTalkingTagId),
                typeof(ShareTagId),
                typeof(CarotidTagId),
                typeof(TeachingTagId),
                typeof(TerminalTeachingTagId),
                typeof(StatisticsTagId),
                typeof(OrderFormTagId),
                typeof(RtcChatLiveTagId),
                typeof(RemoteDiagnosisTagsId)
            };

    }

}
