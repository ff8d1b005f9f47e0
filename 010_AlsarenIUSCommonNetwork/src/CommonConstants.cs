/*
 * Fixed integer client version constants shared across the network code.
 */
namespace Alsaren.IUS.Common.Network
{
    public class CommonConstants
    {
        public const int ClientVersion = -1;
        public const int OldClientVersion = 64;
        public const int WebSocketClientVersion = -2;
    }
}
