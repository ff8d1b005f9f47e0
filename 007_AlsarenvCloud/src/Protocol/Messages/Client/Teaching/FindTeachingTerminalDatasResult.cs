/*
 * Returns teaching-terminal data items as a read-only list of TeachingTerminalDataInfoMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// The list's element tag is TeachingDataMessage, which is the tag
    /// TeachingTerminalDataInfoMessage itself is registered under.
    /// </summary>
    [MessageClass(TeachingTagId.FindTeachingTerminalDatasResult)]
    public class FindTeachingTerminalDatasResult : DictionaryMessage
    {
        /// <summary>
        /// 教學終端數據
        /// </summary>
        [MessageListMember(TeachingTagId.TerminalDatas, TeachingTagId.TeachingDataMessage)]
        public IReadOnlyList<TeachingTerminalDataInfoMessage> TerminalDatas { get; set; }
        
        /// <summary>
        /// Typed Convert that hides any inherited one and delegates to ConvertToMessage.
        /// </summary>
        public static new FindTeachingTerminalDatasResult Convert(Message message)
        {
            return ConvertToMessage<FindTeachingTerminalDatasResult>(message);
        }
    }
}
