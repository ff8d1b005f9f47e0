/*
 * Reply listing AdminVideoCategoryMessage items together with a TotalCount; Convert rebuilds it
 * from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindVideoCategoriesSuccess)]
    class AdminFindVideoCategoriesSuccess : DictionaryMessage
    {
        [MessageListMember(AdminTagId.VideoCategories, AdminTagId.AdminVideoCategoryMessage)]
        public IReadOnlyList<AdminVideoCategoryMessage> VideoCategories { get; set; }
        /// <summary>
        /// TotalCount is its own field, set apart from VideoCategories, so it need not equal the
        /// list's length.
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }
        public static AdminFindVideoCategoriesSuccess Convert(Message message)
        {
            return ConvertToMessage<AdminFindVideoCategoriesSuccess>(message);
        }
    }
}
