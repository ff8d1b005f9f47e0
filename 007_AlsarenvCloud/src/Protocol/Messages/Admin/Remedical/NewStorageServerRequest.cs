/*
 * Request that registers a storage server by address and port, along with its province, its city
 * and a description sent under ApplyDescription.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewStorageServer)]
    class NewStorageServerRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.StorageServerAddress)]
        public string Address { get; set; }
        /// <summary>
        /// Port is an int, so this property cannot tell an absent value from zero, and this type
        /// does no range check on it.
        /// </summary>
        [MessageMember(AdminTagId.StorageServerPort)]
        public int Port { get; set; }
        [MessageMember(AdminTagId.ProvinceId)]
        public string ProvinceId { get; set; }
        [MessageMember(AdminTagId.CityId)]
        public string CityId { get; set; }
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        public new static NewStorageServerRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewStorageServerRequest>(message);
        }
    }
}
