/*
 * Direction of a leaf channel: input or output.
 */
namespace Alsaren.IUS.Common.Network.Leaf
{
    public enum ChannelType
    {
        Input,
        Output
    }
}
