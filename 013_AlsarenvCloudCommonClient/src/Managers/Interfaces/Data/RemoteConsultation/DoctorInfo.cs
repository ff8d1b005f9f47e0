/*
 * Local record of a doctor's user name, full name and expert signature token. DisplayName is a
 * read-only fallback between the two names.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    /// <summary>
    /// 医生信息
    /// </summary>
    public class DoctorInfo : LocalDbModelBase
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 真实姓名
        /// </summary>
        public string FullName { get; set; }

        public string ExpertSignatureTonken { get; set; }


        /// <summary>
        /// Returns FullName unless it is null, empty or whitespace, and otherwise Name, which can
        /// itself be null.
        /// </summary>
        [CustomIgnore]
        public virtual string DisplayName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(FullName))
                    return FullName;

                return Name;
            }
        }
    }
}
