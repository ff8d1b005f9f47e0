/*
 * Reply message of the transfer layer that carries one integer result code under the Result tag.
 * One constructor builds it from a code; the protected one and Convert recover it from a received
 * Message by reading the ResultCode element. Equality, the == operator and the hash code all
 * depend on the result code alone.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// Result message for request operation.
    /// </summary>
    public class ResultMessage : DictionaryMessage, IEquatable<ResultMessage>
    {
        /// <summary>
        /// Gets result code.
        /// </summary>
        public int ResultCode { get; }

        /// <summary>
        /// Create a new instance of ResultMessage.
        /// </summary>
        /// <param name="code">Result code.</param>
        public ResultMessage(int code)
            : base(SystemTags.Result)
        {
            ResultCode = code;
            // The code is stored as an IntegerElement child under SystemTags.ResultCode, which the
            // protected constructor reads back.
            AddMessage(SystemTags.ResultCode, new IntegerElement(ResultCode));
        }

        //对象的构造
        protected ResultMessage(Message message)
            : base(message)
        {
            // Throws through GetElement if the element is missing or of another type, which
            // Convert catches.
            ResultCode = GetElement<IntegerElement>(SystemTags.ResultCode).Value;
        }

        public static ResultMessage Convert(Message message)//消息的转换
        {
            ResultMessage resultmessage;
            // Tags are compared by Id, so any tag object with the Result id is accepted.
            try
            {
                //判断是否为结果请求
                if (message.Tag.Id != SystemTags.Result.Id)
                {
                    resultmessage = null;
                }
                else
                {
                    resultmessage = new ResultMessage(message);
                }

            }
            catch (Exception)
            {
                // Any failure while parsing yields null, so callers cannot tell a wrong tag from a
                // damaged message.
                resultmessage = null;
            }

            return resultmessage;
        }

        public bool Equals(ResultMessage other)
        {
            if (other == null)
            {
                return false;
            }

            // Only ResultCode is compared; the rest of the message content plays no part.
            return ResultCode == other.ResultCode;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is ResultMessage))
            {
                return false;
            }

            return Equals((ResultMessage)obj);
        }

        public override int GetHashCode()
        {
            // Equal result codes give equal hash codes, in keeping with Equals.
            return ResultCode;
        }

        public static bool operator ==(ResultMessage left, ResultMessage right)
        {
            // Calls the static object.Equals, which handles null on either side and then the
            // virtual Equals, without recursing into this operator.
            return Equals(left, right);
        }

        public static bool operator !=(ResultMessage left, ResultMessage right)
        {
            return !Equals(left, right);
        }
    }
}
