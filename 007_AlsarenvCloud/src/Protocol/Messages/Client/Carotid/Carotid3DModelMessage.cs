/*
 * One carotid 3D model entry, linked to a terminal record and a terminal data item. It holds file
 * tokens for the surface and model files, plus an AI measurement image token and result for newer
 * clients. GetCarotid3DModelSuccess carries a list of these entries.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Carotid
{
    [MessageClass(CarotidTagId.Carotid3DModelMessage)]
    internal class Carotid3DModelMessage:DictionaryMessage
    {
        [MessageMember(CarotidTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }
        
        [MessageMember(CarotidTagId.TerminalDataId)]
        public string TerminalDataId { get; set; }

        [MessageMember(CarotidTagId.SurfaceFileToken)]
        public string SurfaceFileToken { get; set; }

        /// <summary>
        /// MdlFileToken is bound to the ModelFileToken tag.
        /// </summary>
        [MessageMember(CarotidTagId.ModelFileToken)]
        public string MdlFileToken { get; set; }


        // Members the newer client reads.
        [MessageMember(CarotidTagId.CarotidAIMeasureImageToken)]
        public string CarotidAIMeasureImageToken { get; set; }

        /// <summary>
        /// The AI measure result is kept as a plain string and is not parsed here.
        /// </summary>
        [MessageMember(CarotidTagId.CarotidAIMeasureResult)]
        public string CarotidAIMeasureResult { get; set; }

        public static Carotid3DModelMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<Carotid3DModelMessage>(message);
        }
    }
}
