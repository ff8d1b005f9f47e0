namespace Alsaren.IUS.Common.Network.Leaf
{
    // Note: Do not change existed number
    public enum LeafMode
    {
        /// <summary>
        /// Single is 0, Dual 1 and None 2; add new modes at the end to keep these numbers.
        /// </summary>
        Single = 0,
        Dual,
        None
    }
}
