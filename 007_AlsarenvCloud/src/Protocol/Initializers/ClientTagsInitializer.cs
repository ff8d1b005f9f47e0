/*
 * Registers the client's list of tag id types with TransferMessageHelper once. The static flag is
 * set only after RegisterTags returns, so a call that failed leaves it false and a later call
 * tries again. Exceptions are logged and not rethrown, so callers are not told that registration
 * failed.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Initializers
{
    public class ClientTagsInitializer
    {
        /// <summary>
        /// Set only after a successful registration; later calls then do nothing.
        /// </summary>
        private static bool _initialized = false;

        public static void Initialize()
        {
            try
            {
                if(!_initialized)
                {
                    TransferMessageHelper.RegisterTags(_registerTypes);
                    _initialized = true;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ClientTags initialize exception: {e}");
            }
        }

        /// <summary>
        /// Static field initializers run before Initialize is first used, so the array is ready by
        /// then. It holds the server's types plus FrontPageTagId.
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
                typeof(OrderFormTagId),
                typeof(StatisticsTagId),
                typeof(RtcChatLiveTagId),
                typeof(RemoteDiagnosisTagsId),
                typeof(FrontPageTagId)
            };
    }
}
