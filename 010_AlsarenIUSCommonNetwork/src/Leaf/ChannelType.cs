/*
 * Channel direction; Input is fixed at 0 and Output follows as 1.
 */
namespace Alsaren.IUS.Common.Network.Leaf
{
    public enum ChannelType
    {
        Input = 0,
        Output
    }
}
