/*
 * Creates ITcp connections and reports its URL and whether its IP address is valid.
 */
namespace Alsaren.IUS.Common.Network.Tcp
{
    public interface ITcpCreator
    {
        ITcp CreateTcp();

        bool HasValidIpAddress { get; }
        string Url { get; }
    }
}
