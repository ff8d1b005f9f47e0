/*
 * Dictionary message under the Result tag that carries an integer result code, and recognizes such
 * messages when they arrive. Two result messages are equal when their codes are equal.
 */
namespace Alsaren.IUS.Common.Transfer
{
	using System;

	/// <summary>
	/// 表示是所有结果消息的基类。
	/// </summary>
	public class ResultMessage : DictionaryMessage, IEquatable<ResultMessage>
	{
		#region 属性
		/// <summary>
		/// No result: what Convert gives for a message that is not a result message.
		/// </summary>
		public static readonly ResultMessage None = null;

		/// <summary>
		/// 获取或设置结果ID。
		/// </summary>
		public int ResultCode { get; }

        #endregion //End of 属性


        #region 构造

        public ResultMessage(int code)
			:base(SystemTags.Result)
		{
			this.ResultCode = code;
			// The code is also stored as a ResultCode entry so that it travels with the message.
			this.AddMessage(SystemTags.ResultCode, new IntegerElement(this.ResultCode));
		}

		protected ResultMessage(Message message)
			: base(message)
		{
			// Reads the code back from the ResultCode entry of the incoming message.
			this.ResultCode = this.GetElement<IntegerElement>(SystemTags.ResultCode).Value;
		}
		#endregion

		#region 功能方法

		/// <summary>
		/// 将Message转换为BaseResultMessage对象。
		/// </summary>
		/// <param name="message">要转换的消息。</param>
		public static ResultMessage Convert(Message message)
		{
			try
			{
				// Only the tag id is compared, not its type. A null message, a missing code entry
				// or any other failure gives null instead of an exception.
				if (message.Tag.Id != SystemTags.Result.Id)
				{
					return null;
				}

				return new ResultMessage(message);
			}
			catch (Exception)
			{
			}

			return null;
		}
		#endregion //End of 功能方法

		#region 操作符
		public bool Equals(ResultMessage other)
		{
            if (other is null)
            {
                return false;
            }

            return this.ResultCode == other.ResultCode;
		}

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is ResultMessage && Equals((ResultMessage)obj);
        }

        public override int GetHashCode()
        {
			// The code itself serves as the hash, matching Equals, which compares codes only.
			return this.ResultCode;
        }

        public static bool operator ==(ResultMessage left, ResultMessage right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ResultMessage left, ResultMessage right)
        {
            return Equals(left, right) == false;
        }
        #endregion
    }
}
