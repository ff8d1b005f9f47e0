/*
 * A login profile of user name, password and id, with an optional list of weekday entries. It
 * implements the client-model and local-storage interfaces directly instead of deriving from
 * LocalDbModelBase. Its Id has no setter and comes only from the constructor. Equality and hashing
 * use the user name and password only.
 */
using Alsaren.IUS.Common.Interfaces;
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Term;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class UserProfile : IEquatable<UserProfile>, IClientModel, ILocalDbStorage
    {
        public string UserName { get; }

        public string Password { get; }

        public string Id { get; }

        /// <summary>
        /// An expert's working days (RemoteDiagnosis fills it from the expert's shifts); null for other users.
        /// </summary>
        public System.Collections.Generic.List<Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.WeekdayInfo> WeekdayInfos { get; set; }

        public UserProfile(string userName, string password, string id)
        {
            UserName = userName;
            Password = password;
            Id = id;
        }

        public bool Equals(UserProfile other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Id and WeekdayInfos are ignored, so two profiles with the same credentials but
            // different ids are equal. The comparison is ordinal and case-sensitive.
            return string.Equals(UserName, other.UserName) && string.Equals(Password, other.Password);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UserProfile)obj);
        }

        /// <summary>
        /// Mirrors Equals: the user name hash times 397, XOR the password hash, each 0 when null.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((UserName != null ? UserName.GetHashCode() : 0) * 397) ^ (Password != null ? Password.GetHashCode() : 0);
            }
        }

        /// <summary>
        /// Resolves to the static object.Equals, which handles null on both sides.
        /// </summary>
        public static bool operator ==(UserProfile left, UserProfile right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(UserProfile left, UserProfile right)
        {
            return !Equals(left, right);
        }
    }
}
