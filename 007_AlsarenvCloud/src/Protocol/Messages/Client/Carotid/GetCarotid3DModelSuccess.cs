/*
 * Reply listing carotid 3D models. The MessageListMember attribute names Carotid3DModels as the
 * list tag and Carotid3DModelMessage as the tag of each entry.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Carotid
{
    [MessageClass(CarotidTagId.GetCarotid3DModelSuccess)]
    internal class GetCarotid3DModelSuccess:DictionaryMessage
    {
        /// <summary>
        /// The list is exposed as IReadOnlyList, so callers cannot add entries through this
        /// property.
        /// </summary>
        [MessageListMember(CarotidTagId.Carotid3DModels, CarotidTagId.Carotid3DModelMessage)]
        public IReadOnlyList<Carotid3DModelMessage> Carotid3DModels { get; set; }

        public static GetCarotid3DModelSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetCarotid3DModelSuccess>(message);
        }
    }
}
