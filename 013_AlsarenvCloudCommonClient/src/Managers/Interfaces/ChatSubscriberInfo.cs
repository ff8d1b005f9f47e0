/*
 * Plain settable record naming a subscriber by id, the room it belongs to, and its AccountType.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class ChatSubscriberInfo
    {
        #region  推流信息

        public string Id { get; set; }

        public string RoomId { get; set; }

        public Alsaren.vCloud.Protocol.Infrastructures.AccountType SubscriberType { get; set; }

        #endregion  
    }
}
