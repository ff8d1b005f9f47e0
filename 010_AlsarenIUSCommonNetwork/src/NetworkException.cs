/*
 * Maps low-level socket failures to a small family of network exceptions. Callers pass a caught
 * exception to NetworkException.Convert, which inspects only an IOException whose InnerException
 * is a SocketException. Its SocketErrorCode then picks one of four subclasses. Every subclass
 * carries an empty message and identifies itself through the Name string set in its constructor,
 * so handlers can switch on the type or on Name.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace Alsaren.IUS.Common.Network
{
    /// <summary>
    /// Base class for exceptions about networks.
    /// </summary>
    public abstract class NetworkException : Exception
    {
        /// <summary>
        /// Short identifier assigned by each concrete subclass constructor, e.g. "NotConnected".
        /// </summary>
        public string Name { get; protected set; }

        protected NetworkException(string message = "") : base(message)
        {

        }

        /// <summary>
        /// Convert system exceptions to client service exceptions.
        /// </summary>
        /// <param name="ex"> Exception to convert. </param>
        /// <returns> Converted exception. </returns>
        public static Exception Convert(Exception ex)
        {
            //判断通讯异常的具体原因，转换为相应的异常抛出

            var se = (ex as IOException)?.InnerException as SocketException;
            // Any other exception, or an IOException without a SocketException inside, skips the
            // mapping and is returned unchanged.
            if (se != null)
            {
                // Reset and abort codes mean an established connection was lost; e.g.
                // ConnectionReset yields ConnectionAbortException.
                if (se.SocketErrorCode == SocketError.NetworkReset
                    || se.SocketErrorCode == SocketError.ConnectionAborted
                    || se.SocketErrorCode == SocketError.ConnectionReset)
                {
                    return new ConnectionAbortException();
                }
                if (se.SocketErrorCode == SocketError.NotConnected
                    || se.SocketErrorCode == SocketError.Shutdown)
                {
                    return new NotConnectedException();
                }
                if (se.SocketErrorCode == SocketError.ConnectionRefused
                    || se.SocketErrorCode == SocketError.HostDown
                    || se.SocketErrorCode == SocketError.HostUnreachable)
                {
                    return new CanNotConnectException();
                }
                // Socket codes not listed in these four branches, such as AccessDenied, fall
                // through and the original exception is returned.
                if (se.SocketErrorCode == SocketError.TimedOut)
                {
                    return new ConnectionTimeoutException();
                }
            }

            return ex;
        }
    }

    public class ConnectionAbortException : NetworkException
    {
        public ConnectionAbortException() : base("") {
            Name = "ConnectionAbort";
        }
    }

    public class NotConnectedException : NetworkException
    {
        public NotConnectedException() : base("")
        {
            Name = "NotConnected";
        }
    }

    public class CanNotConnectException : NetworkException
    {
        public CanNotConnectException() : base("")
        {
            Name = "CanNotConnect";
        }
    }

    public class ConnectionTimeoutException : NetworkException
    {
        public ConnectionTimeoutException() : base("")
        {
            Name = "ConnectionTmeout";
        }
    }

    public class ErrorDataException : NetworkException
    {
        public ErrorDataException(string message = "") : base("")
        {
            Name = "ErrorData";
        }
    }
}
