/*
 * Describes one stored exam record with patient, organization and terminal details. PatientName
 * and WhereFrom are not stored; they are built from the stored fields on every read. PatientName
 * also checks the current UI language and the system manager's NameFormat parameter.
 */
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class ExamRecord : LocalDbModelBase
    {
        [CustomIgnore]
        public bool HasCarotid3D { get; set; }

        public System.DateTime CreateTime { get; set; }

        public string OrgnizationDescription { get; set; }

        public string TerminalDescription { get; set; }

        public string PatientId { get; set; }

        public string PatientFirstName { get; set; }

        public string PatientLastName { get; set; }

        [CustomIgnore]
        public string PatientName
        {
            get
            {
                // First-then-last order needs both the exact language "English" and NameFormat
                // "First Family". Any other language, a missing parameter or another value gives
                // last-then-first. Trim removes the separating space when one part is empty, so
                // first name "A" with a null last name gives "A".
                if (TranslateHelper.CurrentLanguage == "English")
                {
                    var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                    var nameFormatSetting = systemManager.GetParameter<Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters.EnumStringParameter>("NameFormat");
                    if (nameFormatSetting != null && nameFormatSetting.Value == "First Family")
                    {
                        return $"{PatientFirstName} {PatientLastName}".Trim();
                    }
                }

                return $"{PatientLastName} {PatientFirstName}".Trim();
            }
        }

        [CustomIgnore]
        public string WhereFrom => $"{OrgnizationDescription} - {TerminalDescription}";

        public string ExamId { get; set; }

        public string AccessionNumber { get; set; }

        public string ExpertId { get; set; }

        public EnumAiDiagnosisStatus AIDiagnosisStatus { get; set; }
    }
}
