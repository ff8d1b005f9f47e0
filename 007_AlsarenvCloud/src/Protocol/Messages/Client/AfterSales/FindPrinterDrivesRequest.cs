/*
 * Declares an internal after-sales request that carries a Keyword string and PageSize and
 * PageIndex ints bound to tags, with a static Convert that passes a Message to ConvertToMessage
 * for this type.
 */
namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    [MessageClass(AfterSalesTagId.FindPrinterDrivesRequest)]
    class FindPrinterDrivesRequest : ClientRequestMessage
    {

        [MessageMember(AfterSalesTagId.Keyword)]
        public string Keyword
        {
            get;
            set;
        }

        /// <summary>
        /// PageSize and PageIndex both start at 0 on a new instance.
        /// </summary>
        [MessageMember(AfterSalesTagId.PageSize)]
        public int PageSize
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.PageIndex)]
        public int PageIndex
        {
            get;
            set;
        }
        
        public static new FindPrinterDrivesRequest Convert(Message message)
        {
            return ConvertToMessage<FindPrinterDrivesRequest>(message);
        }
    }
}
