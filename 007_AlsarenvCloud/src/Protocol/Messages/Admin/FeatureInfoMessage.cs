/*
 * Describes one feature with its id, name, description, default flag and creation time. Convert
 * rebuilds it from a Message through DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FeatureInfo)]
    class FeatureInfoMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// Description shares the ApplyDescription tag used by ApplicationInfoMessage, CityMessage
        /// and CountryMessage.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.IsDefault)]
        public bool IsDefault { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        public static new FeatureInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FeatureInfoMessage>(message);
        }
    }
}
