/*
 * Serializable patient record with name parts, birth date, sex, height, weight and three optional
 * sub-records. PatientName orders the name by the UI language and a system name-format setting,
 * and Clone builds a copy whose sub-records are copied through their own Clone methods.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    [DataContract]
    public class PatientInfo
    {
        #region properties

        [DataMember] public string Id { get; set; }

        [IgnoreDataMember] public string Description { get; set; }

        [DataMember] public string PatientId { get; set; }

        [DataMember] public string FirstName { get; set; }

        [DataMember] public string LastName { get; set; }

        /// <summary>
        /// Only when the language is "English" and the NameFormat parameter exists with value
        /// "First Family" is the order first then last, trimmed; otherwise it is last, a space,
        /// then first, untrimmed, so LastName "Li" with no FirstName gives "Li ". The setting is
        /// fetched again on every read.
        /// </summary>
        [CustomIgnore] public string PatientName
        {
            get
            {
                if (TranslateHelper.CurrentLanguage == "English")
                {
                    var setting = AppManager.Instance.GetManager<ISystemManager>();
                    var nameParameter = setting.GetParameter<EnumStringParameter>("NameFormat");
                    if (nameParameter != null)
                    {
                        if (nameParameter.Value == "First Family")
                        {
                            StringBuilder stringBuilder = new StringBuilder();
                            stringBuilder.Append(this.FirstName);
                            stringBuilder.Append(" ");
                            stringBuilder.Append(this.LastName);
                            return stringBuilder.ToString().Trim();
                        }
                    }
                }

                StringBuilder builder = new StringBuilder();
                builder.Append(this.LastName);
                builder.Append(" ");
                builder.Append(this.FirstName);
                return builder.ToString();
            }
        }

        /// <summary>
        /// Starts at the parsed default date rather than null for constructed instances.
        /// </summary>
        [DataMember] public DateTime? Birthday { get; set; } = DateTime.Parse("1900-1-1");

        [DataMember] public bool? IsMale { get; set; }

        [DataMember] public float? Height { get; set; }

        [DataMember] public float? Weight { get; set; }

        [DataMember] public PatientOBInfo PatientObInfo { get; set; }

        [DataMember] public PatientGYNInfo PatientGynInfo { get; set; }

        [DataMember] public PatientURInfo PatientUrInfo { get; set; }
        #endregion

        /// <summary>
        /// PatientObInfo is typed as PatientOBInfo, so its own Clone runs and the OB fields
        /// survive; null sub-records stay null, and the non-serialized Description is copied too.
        /// </summary>
        public PatientInfo Clone()
        {
            return new PatientInfo
            {
                Id = this.Id,
                Description = this.Description,
                PatientId = this.PatientId,
                FirstName = this.FirstName,
                LastName = this.LastName,
                Birthday = this.Birthday,
                IsMale = this.IsMale,
                Height = this.Height,
                Weight = this.Weight,
                PatientObInfo = this.PatientObInfo?.Clone(),
                PatientGynInfo = this.PatientGynInfo?.Clone(),
                PatientUrInfo = this.PatientUrInfo?.Clone(),
            };

        }
    }
}
