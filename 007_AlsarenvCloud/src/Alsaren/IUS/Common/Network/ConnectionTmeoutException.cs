/*
 * A network exception with an empty message whose Name marks a timeout.
 */
namespace Alsaren.IUS.Common.Network
{
    public class ConnectionTmeoutException : NetworkException
    {
        public ConnectionTmeoutException() : base("")
        {
            Name = "ConnectionTmeout";
        }
    }
}
