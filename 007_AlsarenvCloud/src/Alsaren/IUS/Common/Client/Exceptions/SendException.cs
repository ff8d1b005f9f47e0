/*
 * Exception that carries an integer code alongside the message passed to the base Exception.
 */
using System;

namespace Alsaren.IUS.Common.Client.Exceptions
{
    public class SendException:Exception
    {
        public int Code { get; }

        public SendException(int code,string message): base(message)
        {
            Code = code;
        }
    }
}
