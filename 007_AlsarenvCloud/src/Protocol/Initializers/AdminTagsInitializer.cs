/*
 * Initialize passes the fixed list of tag-identifier types below to
 * TransferMessageHelper.RegisterTags on its first call, and a static flag makes later calls return
 * without registering again.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Initializers
{
    class AdminTagsInitializer
    {
        static readonly Type[] registerTypes = new[]
        {
            typeof(CommandWriteLogTagsId),
            typeof(CommonTagId),
            typeof(LoginTagId),
            //for admin
            typeof(AdminTagId),
            //for Client
            typeof(AccountTagId),
            typeof(RemedicalTagId),
            typeof(ReportTagId),
            typeof(TrainingTagId),
            typeof(AssignTerminalTagId),
            typeof(StorageTagId),
            typeof(APITagId)
        };

        static bool _initialized = false;
        internal static void Initialize()
        {
            // The flag is set only after RegisterTags returns, so if registration throws, the next
            // call tries again.
            if (!_initialized)
            {
                TransferMessageHelper.RegisterTags(registerTypes);
                _initialized = true;
            }
        }
    }
}
