/*
 * Abstract profile base shared by account models, holding identity, contact, organisation, avatar
 * and signature fields on top of LocalDbModelBase.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public abstract class AccountModelBase : LocalDbModelBase
    {
        public  byte[] SmallAvatar { get; set; }

        public string AvatarImageToken { get; set; }

        public  string FullName { get; set; }

        public  string Phone { get; set; }

        public string Email { get; set; }

        public  string NickName { get; set; }

        public  Protocol.Infrastructures.GenderType GenderType { get; set; }

        public  string Region { get; set; }

        public  string Hospital { get; set; }

        public  string Department { get; set; }

        /// <summary>
        /// 登录账号
        /// </summary>
        public string Name { get; set; }

        public string SignatureImageToken { get; set; }

        public byte[] SmallSignature { get; set; }

        /// <summary>
        /// Picks the first non-blank of FullName, then NickName, and falls back to Name even if
        /// that is null or blank. For example, FullName "  " and NickName "Doc" yield "Doc".
        /// Because the property is virtual, subclasses may override this order.
        /// </summary>
        [CustomIgnore]
        public virtual string DisplayName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(FullName)) return FullName;
                if (!string.IsNullOrWhiteSpace(NickName)) return NickName;
                return Name;
            }
        }
    }
}
