/*
 * Reply carrying the server's current date and time as one DateTime under the
 * CurrentServerDateTime tag. A new instance holds DateTime.MinValue until the value is set.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Time
{
    [MessageClass(TimeTagId.GetServerTimeSuccess)]
    public class GetServerTimeSuccess : DictionaryMessage
    {
        [MessageMember(TimeTagId.CurrentServerDateTime)]
        public DateTime ServerTime { get; set; }

        public static GetServerTimeSuccess Convert(Message message)
        {
            return ConvertToMessage<GetServerTimeSuccess>(message);
        }
    }
}
