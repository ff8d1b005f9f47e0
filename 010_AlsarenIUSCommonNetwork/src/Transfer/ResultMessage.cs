/*
 * Carries an integer result code as a dictionary message under the Result system tag, storing the
 * code as an integer element under ResultCode. Convert rebuilds a typed result from a received
 * Message. Equality depends only on the code.
 */
using System;

namespace Alsaren.IUS.Common.Network.Transfer {
    public class ResultMessage : DictionaryMessage , IEquatable<ResultMessage>{
        public int ResultCode { get; }
        public ResultMessage(int code) 
            : base(SystemTags.Result) {
            this.ResultCode = code;
            AddMessage(SystemTags.ResultCode, new IntegerElement(this.ResultCode));
        }

        protected ResultMessage(Message message) 
            : base(message) {
            // Any exception thrown while reading the code here is swallowed by Convert, which then
            // returns null.
            this.ResultCode = GetElement<IntegerElement>(SystemTags.ResultCode).Value;
        }

        public static ResultMessage Convert(Message message) {
            try {
                // Only the tag Id is compared, so a Result tag with a different TransferType is
                // still accepted.
                if (message.Tag.Id != SystemTags.Result.Id) {
                    return null;
                }

                return new ResultMessage(message);
            }
            catch (Exception) {
                
            }

            return null;
        }

        public bool Equals(ResultMessage other) {
            if (ReferenceEquals(null, other)) return false;
            // Compares only the codes, so two results with the same code are equal whatever other
            // elements they hold.
            return ResultCode == other.ResultCode;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The is check also accepts subclasses, unlike MessageTag's exact type check.
            if (!(obj is ResultMessage)) return false;
            return Equals((ResultMessage) obj);
        }

        public override int GetHashCode() {
            // The code itself serves as the hash, which keeps it consistent with Equals.
            return ResultCode;
        }

        public static bool operator ==(ResultMessage left, ResultMessage right) {
            return Equals(left, right);
        }

        public static bool operator !=(ResultMessage left, ResultMessage right) {
            return !Equals(left, right);
        }
    }
}
