/*
 * Translates socket failures into a small set of typed network exceptions. Convert looks only at
 * an IOException whose inner exception is a SocketException and maps its error code to one of four
 * subclasses. Any other exception comes back untouched, so callers can catch by type instead of
 * inspecting error codes. Subclasses report a short Name string.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace Alsaren.IUS.Common.Network
{
    public abstract class NetworkException : Exception
    {
        protected NetworkException(string message = "") : base(message)
        {
        }

        /// <summary>
        /// For example, an IOException wrapping a SocketException with ConnectionReset yields a new
        /// ConnectionAbortException with an empty message and no inner exception attached.
        /// </summary>
        public static Exception Convert(Exception ex)
        {
            var ioExp = ex as IOException;
            var socketExp = ioExp?.InnerException as SocketException;
            if (socketExp != null)
            {
                if (socketExp.SocketErrorCode == SocketError.NetworkReset ||
                    socketExp.SocketErrorCode == SocketError.ConnectionAborted ||
                    socketExp.SocketErrorCode == SocketError.ConnectionReset)
                {
                    return new ConnectionAbortException();
                }
                if (socketExp.SocketErrorCode == SocketError.NotConnected ||
                    socketExp.SocketErrorCode == SocketError.Shutdown)
                {
                    return new NotConnectedException();
                }
                if (socketExp.SocketErrorCode == SocketError.ConnectionRefused ||
                    socketExp.SocketErrorCode == SocketError.HostDown ||
                    socketExp.SocketErrorCode == SocketError.HostUnreachable)
                {
                    return new CanNotConnectException();
                }
                if (socketExp.SocketErrorCode == SocketError.TimedOut)
                {
                    return new ConnectionTimeoutException();
                }
            }
            // Reached for non-IO exceptions, for a bare SocketException not wrapped in an
            // IOException, and for any error code not listed above.
            return ex;
        }

        /// <summary>
        /// Stays null unless a subclass constructor assigns it.
        /// </summary>
        public string Name { get; protected set; }
    }

    public class ConnectionAbortException : NetworkException
    {
        public ConnectionAbortException() : base("")
        {
            this.Name = "ConnectionAbort";
        }
    }
}
