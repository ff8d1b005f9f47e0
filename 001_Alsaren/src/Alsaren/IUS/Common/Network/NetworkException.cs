/*
 * Turns low-level socket failures into a small set of typed network exceptions, and defines an
 * EventArgs that carries one IO.IBuffer. NetworkException.Convert only inspects an IOException
 * whose InnerException is a SocketException, and it picks a subclass by the SocketError code. Each
 * subclass sets Name in its constructor and passes an empty message to the base. Every other
 * exception, including a bare SocketException, is returned unchanged, so a caller can rethrow the
 * result in either case.
 */
using System;
using System.Net.Sockets;
using System.IO;

namespace Alsaren.IUS.Common.Network
{
    public class BufferEventArgs : System.EventArgs
    {
        public IO.IBuffer Buffer { get; }
        public BufferEventArgs(IO.IBuffer buffer)
        {
            Buffer = buffer;
        }
    }

    public abstract class NetworkException : Exception
    {
        /// <summary>
        /// Short identifier that each subclass constructor assigns; the setter is protected, so
        /// only subclasses can change it.
        /// </summary>
        public string Name { get; protected set; }
        protected NetworkException(string message = "") : base(message)
        {

        }
        /// <summary>
        /// Example: an IOException wrapping a SocketException with ConnectionReset returns a new
        /// ConnectionAbortException. The new exception is built without an inner exception, so the
        /// original socket details are not carried over.
        /// </summary>
        public static Exception Convert(Exception ex)
        {
            var ioException = ex as IOException;
            var socketException = ioException?.InnerException as SocketException;
            if (socketException != null)
            {
                if (socketException.SocketErrorCode == SocketError.NetworkReset ||
                    socketException.SocketErrorCode == SocketError.ConnectionAborted ||
                    socketException.SocketErrorCode == SocketError.ConnectionReset)
                {
                    return new ConnectionAbortException();
                }

                if (socketException.SocketErrorCode == SocketError.NotConnected ||
                    socketException.SocketErrorCode == SocketError.Shutdown)
                {
                    return new NotConnectedException();
                }

                if (socketException.SocketErrorCode == SocketError.ConnectionRefused ||
                    socketException.SocketErrorCode == SocketError.HostDown ||
                    socketException.SocketErrorCode == SocketError.HostUnreachable)
                {
                    return new CanNotConnectException();
                }

                if (socketException.SocketErrorCode == SocketError.TimedOut)
                {
                    return new ConnectionTimeoutException();
                }
            }

            // Reached for non-IO exceptions, for IOExceptions with no SocketException inside, and
            // for socket codes not listed above, such as AddressAlreadyInUse.
            return ex;
        }
    }
    public class ConnectionAbortException : NetworkException
    {
        public ConnectionAbortException() : base("") 
        {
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
