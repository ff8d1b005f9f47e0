/*
 * Follows the same register-once pattern as AdminTagsInitializer, but for a smaller set of tag
 * types.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Initializers
{
    class AfterSalesClientTagsInitializer
    {
        /// <summary>
        /// Only five types: the after-sales tags plus the account, common, login and storage tags
        /// that the admin list also registers.
        /// </summary>
        static readonly Type[] registerTypes = new[]
        {
            typeof(AfterSalesTagId),
            typeof(AccountTagId),
            typeof(CommonTagId),
            typeof(LoginTagId),
            typeof(StorageTagId)
        };

        static bool _initialized = false;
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
