/*
 * Country record with id, name and description strings under admin tags, where the description
 * travels under ApplyDescription. Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages
{
    [MessageClass(AdminTagId.CountryMessage)]
    class CountryMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        public static CountryMessage Convert(Message message)
        {
            return ConvertToMessage<CountryMessage>(message);
        }
    }
}
