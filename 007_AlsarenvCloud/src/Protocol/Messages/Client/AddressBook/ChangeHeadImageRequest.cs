/*
 * Asks for a head-image change for an address id. The small image is sent as raw bytes and the
 * full image as a string, each under its own tag. Convert rebuilds it through ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.ChangeHeadImage)]
    public class ChangeHeadImageRequest:ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.AddressId)]
        public string AddressId
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.SmallHeadImage)]
        public Byte[] SmallHeadImage
        {
            get;
            set;
        }
        /// <summary>
        /// This one is a string, not a byte array like SmallHeadImage.
        /// </summary>
        [MessageMember(AddressBookTagId.HeadImage)]
        public string HeadImage
        {
            get;
            set;
        }

        public static ChangeHeadImageRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeHeadImageRequest>(message);
        }
    }
}
