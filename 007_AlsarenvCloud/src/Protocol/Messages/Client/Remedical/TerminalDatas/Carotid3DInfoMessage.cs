/*
 * Declares two carotid 3D data messages whose properties are bound to RemedicalTagId tags through
 * MessageMember attributes, and which are rebuilt from a generic Message by a static Convert. Both
 * carry the same scan type, scan direction, surface and model file tokens and AI measure fields.
 * The second type adds a TerminalDataId and is bound to its own class tag, so the two are told
 * apart by tag rather than by shape.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas
{
    [MessageClass(RemedicalTagId.Carotid3DInfo)]
    class Carotid3DInfoMessage : DictionaryMessage
    {
        #region Properties

        [MessageMember(RemedicalTagId.CarotidScanType)]
        public CarotidScanType CarotidScanType { get; set; }

        [MessageMember(RemedicalTagId.CarotidScanDirection)]
        public CarotidScanDirection CarotidScanDirection { get; set; }

        [MessageMember(RemedicalTagId.Carotid3DSurfaceFileToken)]
        public string Carotid3DSurfaceFileToken { get; set; }

        [MessageMember(RemedicalTagId.Carotid3DMdlFileToken)]
        public string Carotid3DMdlFileToken { get; set; }

        #endregion

        #region Methods

        // Members the newer client reads.
        [MessageMember(RemedicalTagId.CarotidAIMeasureImageToken)]
        public string CarotidAIMeasureImageToken { get; set; }

        [MessageMember(RemedicalTagId.CarotidAIMeasureResult)]
        public string CarotidAIMeasureResult { get; set; }

        /// <summary>
        /// The new modifier hides the base Convert, so callers get the typed message. The work is
        /// done by DictionaryMessage.ConvertToMessage with this class as the type argument.
        /// </summary>
        public new static Carotid3DInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<Carotid3DInfoMessage>(message);
        }

        #endregion
    }

    [MessageClass(RemedicalTagId.Carotid3DInfo1)]
    class Carotid3DInfo1Message : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// This is the only member this variant has beyond Carotid3DInfoMessage; every other tag
        /// matches that class one for one.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataId)]
        public string TerminalDataId { get; set; }

        [MessageMember(RemedicalTagId.CarotidScanType)]
        public CarotidScanType CarotidScanType { get; set; }

        [MessageMember(RemedicalTagId.CarotidScanDirection)]
        public CarotidScanDirection CarotidScanDirection { get; set; }

        [MessageMember(RemedicalTagId.Carotid3DSurfaceFileToken)]
        public string Carotid3DSurfaceFileToken { get; set; }

        [MessageMember(RemedicalTagId.Carotid3DMdlFileToken)]
        public string Carotid3DMdlFileToken { get; set; }

        #endregion

        #region Methods

        // Members the newer client reads.
        [MessageMember(RemedicalTagId.CarotidAIMeasureImageToken)]
        public string CarotidAIMeasureImageToken { get; set; }

        [MessageMember(RemedicalTagId.CarotidAIMeasureResult)]
        public string CarotidAIMeasureResult { get; set; }

        /// <summary>
        /// Delegates the same way as Carotid3DInfoMessage.Convert, typed to this variant.
        /// </summary>
        public new static Carotid3DInfo1Message Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<Carotid3DInfo1Message>(message);
        }

        #endregion
    }
}
