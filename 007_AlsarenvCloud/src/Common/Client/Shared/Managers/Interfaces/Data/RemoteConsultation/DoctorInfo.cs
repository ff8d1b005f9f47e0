/*
 * Doctor record stored locally, with a display name that prefers the full name and falls back to
 * the short name.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation
{
    public class DoctorInfo : LocalDbModelBase
    {
        public string Name { get; set; }

        public string FullName { get; set; }

        /// <summary>
        /// A full name that is empty or only whitespace makes DisplayName fall back to Name.
        /// </summary>
        [CustomIgnore]
        public virtual string DisplayName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(FullName))
                {
                    return FullName;
                }

                return Name;
            }
        }
    }
}
