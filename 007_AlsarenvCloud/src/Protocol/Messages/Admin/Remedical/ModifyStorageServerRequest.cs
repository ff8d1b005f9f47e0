/*
 * Request that changes the province, city and description of a storage server chosen by Id.
 * Address and port are not part of it, unlike in NewStorageServerRequest.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.ModifyStorageServer)]
    class ModifyStorageServerRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        [MessageMember(AdminTagId.ProvinceId)]
        public string ProvinceId { get; set; }
        [MessageMember(AdminTagId.CityId)]
        public string CityId { get; set; }
        /// <summary>
        /// Tagged ApplyDescription, the same tag the create request uses.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        public new static ModifyStorageServerRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ModifyStorageServerRequest>(message);
        }
    }
}
