/*
 * Carries a leaf's id; the parameterless constructor generates a new one, and the explicit-id
 * constructor is hidden from editor completion.
 */
namespace Alsaren.IUS.Common.Network.Leaf
{
    using Utilities;
    using System.ComponentModel;

    public class LeafIdContext
    {
        public string Id { get; }

        public LeafIdContext() : this(IdHelper.Generate<string>())
        {
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public LeafIdContext(string id)
        {
            Id = id;
        }
    }
}
