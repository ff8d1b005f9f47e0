/*
 * Pairs an internal request carrying a UserId with a result carrying an AfterSalesUserType; both
 * derive from DictionaryMessage and convert through ConvertToMessage.
 */
namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;
    using Alsaren.vCloud.Protocol.Infrastructures;

    [MessageClass(AfterSalesTagId.FindUserInfoRequest)]
    class FindAfterSalesUserInfoRequest : DictionaryMessage
    {

        [MessageMember(AfterSalesTagId.UserId)]
        public string UserId
        {
            get;
            set;
        }

        public static new FindAfterSalesUserInfoRequest Convert(Message message)
        {
            return ConvertToMessage<FindAfterSalesUserInfoRequest>(message);
        }
    }

    [MessageClass(AfterSalesTagId.FindUserInfoResult)]
    class FindAfterSalesUserInfoResult : DictionaryMessage
    {

        /// <summary>
        /// UserType takes its tag from AccountTagId, while both class tags come from
        /// AfterSalesTagId.
        /// </summary>
        [MessageMember(AccountTagId.UserType)]
        public AfterSalesUserType UserType
        {
            get;
            set;
        }

        public static new FindAfterSalesUserInfoResult Convert(Message message)
        {
            return ConvertToMessage<FindAfterSalesUserInfoResult>(message);
        }
    }
}
