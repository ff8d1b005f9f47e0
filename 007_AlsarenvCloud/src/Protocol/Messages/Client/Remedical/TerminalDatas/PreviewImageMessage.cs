/*
 * Declares one preview-image entry that pairs a terminal data id with its preview file token, both
 * bound to RemedicalTagId tags, along with a typed Convert.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas
{
	[MessageClass(RemedicalTagId.PreviewImage)]
    class PreviewImageMessage : DictionaryMessage
    {
        #region Properties
        [MessageMember(RemedicalTagId.TerminalDataId)]
        public String TerminalDataId { get; set; }
        [MessageMember(RemedicalTagId.PreviewImageFileToken)]
        public String FileToken { get; set; }
        #endregion

        #region Static
        public static new PreviewImageMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PreviewImageMessage>(message);
        }
        #endregion
    }
}
