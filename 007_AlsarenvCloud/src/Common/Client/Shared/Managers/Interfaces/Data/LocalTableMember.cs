/*
 * Stores one member of a chat table with name, avatar, signature and removal flag. Each new
 * instance gets a freshly generated Id, yet equality ignores Id. It compares table, member, name
 * and avatar bytes, so two rows for the same member are equal even under different Ids.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class LocalTableMember : LocalDbModelBase, IEquatable<LocalTableMember>
    {
        /// <summary>
        /// Assigns a newly generated Id on every construction. Code that keeps an existing row's Id
        /// has to set Id afterwards.
        /// </summary>
        public LocalTableMember()
        {
            Id = IdHelper.Generate<string>();
        }

        public string TableId { get; set; }

        public string MemberId { get; set; }

        public string MemberName { get; set; }

        public byte[] SmallAvatar { get; set; }

        /// <summary>
        /// The member's small signature image (AccountManager copies an account's new signature into every row).
        /// </summary>
        public byte[] SmallSignature { get; set; }

        public bool IsRemoved { get; set; }

        [IgnoreDataMember]
        public byte[] DisplaySmallAvatar
        {
            get
            {
                // A null or zero-length stored avatar falls back to the default avatar, so an
                // empty stored array is never returned.
                if (SmallAvatar != null && SmallAvatar.Any())
                {
                    return SmallAvatar;
                }

                return LoadImageHelper.LoadDefaultUserAvatar();
            }
        }

        public bool Equals(LocalTableMember other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // SmallSignature and IsRemoved are left out, so a member marked removed still equals
            // an otherwise identical member that is not.
            return string.Equals(TableId, other.TableId) && string.Equals(MemberId, other.MemberId) && string.Equals(MemberName, other.MemberName) && EqualsBytes(SmallAvatar, other.SmallAvatar);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((LocalTableMember) obj);
        }

        /// <summary>
        /// Reference equality first covers the same array and both null. After that, one null,
        /// differing lengths or any differing byte means unequal.
        /// </summary>
        private bool EqualsBytes(byte[] bytes1, byte[] byeBytes2)
        {
            if (bytes1 == byeBytes2) return true;
            if (bytes1 == null || byeBytes2 == null) return false;
            if (bytes1.Length != byeBytes2.Length) return false;

            for (int i = 0; i < bytes1.Length; i++)
            {
                if (bytes1[i] != byeBytes2[i]) return false;
            }

            return true;
        }


        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing, even under
            // checked compilation.
            unchecked
            {
                var hashCode = TableId != null ? TableId.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (MemberId != null ? MemberId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MemberName != null ? MemberName.GetHashCode() : 0);
                // The avatar contributes only its length. This stays consistent with the
                // byte-by-byte Equals, because equal arrays always have equal lengths.
                hashCode = (hashCode * 397) ^ (SmallAvatar != null ? SmallAvatar.Length : 0);
                return hashCode;
            }
        }
    }
}
