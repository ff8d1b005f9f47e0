/*
 * Carries a leaf's id: the parameterless constructor generates a new one, while the hidden string
 * constructor takes a given id.
 */
using System.ComponentModel;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class LeafIdContext
    {
        public string Id { get; }

        public LeafIdContext(): this(IdHelper.Generate<string>())
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public LeafIdContext(string id)
        {
            Id = id;
        }
    }
}
