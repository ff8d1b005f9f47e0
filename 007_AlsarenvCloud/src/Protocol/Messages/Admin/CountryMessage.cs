/*
 * Holds one country's Id, Name and Description, laid out exactly like CityMessage but under the
 * CountryMessage class tag. Convert rebuilds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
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

        public static new CountryMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CountryMessage>(message);
        }
    }
}
