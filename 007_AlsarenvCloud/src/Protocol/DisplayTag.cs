/*
 * Defines DisplayTag, a MessageTag built from a DisplayTagId's integer value and member name plus
 * a TransferType.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{

    internal class DisplayTag : MessageTag
    {

        #region Constructors

        public DisplayTag(DisplayTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }

        #endregion

    }
}
