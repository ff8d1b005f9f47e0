/*
 * Factory for TCP connections, exposing a URL and address validity flag.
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
