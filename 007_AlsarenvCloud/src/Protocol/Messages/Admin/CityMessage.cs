/*
 * Holds one city's Id, Name and Description as a tagged message, rebuilt from a Message by
 * Convert.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.CityMessage)]
    class CityMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Description is read from and written to the ApplyDescription tag.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        public static new CityMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CityMessage>(message);
        }
    }
}
