/*
 * Holds the FasterUId that identifies a leaf. The parameterless constructor generates a new Id
 * through IdHelper, and the public Id constructor restores a known one.
 */
using System.ComponentModel;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class LeafIdContext
    {
        public LeafIdContext()
            : this(IdHelper.Generate<FasterUId>())
        {

        }

        /// <summary>
        /// Because of OutputChannel reqires serialization, so it is public,but only for framework.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public LeafIdContext(FasterUId id)
        {
            Id = id;
            
        }
        public FasterUId Id { get;}
    }
}
