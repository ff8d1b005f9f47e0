/*
 * Carries a FasterUId as a transfer element of type Id. On serialization the id is turned into its
 * byte array, and those raw bytes form the element's value buffer.
 */
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// The IdElement is the element for storing an id value.
    /// </summary>
    public class IdElement : Element<FasterUId>
    {
        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="value">The id.</param>
        public IdElement(FasterUId value) : base(TransferType.Id, value)
        {
        }

        /// <summary>
        /// Gets the value buffer for id.
        /// </summary>
        /// <returns></returns>
        protected override IBuffer GetValueBuffer()
        {
            // Relies on the explicit conversion from FasterUId to byte[].
            return new ByteBuffer((byte[]) Value);
        }
    }
}
