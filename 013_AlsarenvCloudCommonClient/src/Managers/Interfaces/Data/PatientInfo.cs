/*
 * Patient record exchanged through data contracts, with optional OB, GYN, UR and animal-detail
 * sections. PatientName is computed on every read from FirstName, LastName, the current language
 * and the NameFormat system parameter. Clone builds a new record and clones each non-null section,
 * so the copy shares no section object with the source. Date fields start at 1 Jan 1900 on
 * construction.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    [DataContract]
    public class PatientInfo
    {
        [DataMember]
        public string Id { get; set; }
        /// <summary>
        /// Description, Mobile and ExamDoctor carry IgnoreDataMember, so data-contract
        /// serialization skips them.
        /// </summary>
        [IgnoreDataMember]
        public string Description { get; set; }
        [IgnoreDataMember]
        public string Mobile { get; set; }
        [IgnoreDataMember]
        public string ExamDoctor { get; set; }
        [DataMember]
        public string PatientId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        /// <summary>
        /// First-then-last, trimmed, comes only from English with NameFormat "First Family". Every
        /// other case, including a missing parameter, gives last-then-first without trimming.
        /// Example: FirstName "Ann" and LastName "Lee" give "Ann Lee" or "Lee Ann". With FirstName
        /// null, they give "Lee" and "Lee " respectively.
        /// </summary>
        [CustomIgnore]
        public string PatientName
        {
            get
            {
                if (TranslateHelper.CurrentLanguage == "English")
                {
                    // This is looked up through AppManager on every read, so reading PatientName
                    // depends on AppManager supplying an ISystemManager.
                    EnumStringParameter nameFormatPara = AppManager.Instance.GetManager<ISystemManager>().GetParameter<EnumStringParameter>("NameFormat");
                    if (nameFormatPara != null && nameFormatPara.Value ==
                               "First Family")
                        return $"{FirstName} {LastName}".Trim();
                }
                return $"{LastName} {FirstName}";
            }
        }
        [DataMember]
        public string Age { get; set; }
        /// <summary>
        /// Starts at 1 Jan 1900 rather than null. The OB and GYN date fields use the same starting
        /// value.
        /// </summary>
        [DataMember]
        public DateTime? Birthday { get; set; } = DateTime.Parse("1900-1-1");
        [DataMember]
        public bool? IsMale { get; set; }
        [DataMember]
        public float? Height { get; set; }
        [DataMember]
        public float? Weight { get; set; }

        [DataMember]
        public PatientOBInfo PatientObInfo { get; set; }

        [DataMember]
        public PatientGYNInfo PatientGynInfo { get; set; }

        [DataMember]
        public PatientURInfo PatientUrInfo { get; set; }

        [DataMember]
        public PatientAnimalDetailInfo PatientAnimalDetailInfo { get; set; }

        /// <summary>
        /// Copies Description but not Mobile or ExamDoctor, which stay null on the copy. Each
        /// section is cloned through its declared type, because Clone is not virtual. A
        /// PatientOBInfo stored in PatientGynInfo therefore comes back as a plain PatientGYNInfo
        /// without the OB fields.
        /// </summary>
        public PatientInfo Clone()
        {
            return new PatientInfo
            {
                Id = Id,
                Description = Description,
                PatientId = PatientId,
                FirstName = FirstName,
                LastName = LastName,
                Age = Age,
                Birthday = Birthday,
                IsMale = IsMale,
                Height = Height,
                Weight = Weight,
                PatientObInfo = PatientObInfo?.Clone(),
                PatientGynInfo = PatientGynInfo?.Clone(),
                PatientUrInfo = PatientUrInfo?.Clone(),
                PatientAnimalDetailInfo = PatientAnimalDetailInfo?.Clone()
            };
        }
    }

    /// <summary>
    /// GYN data extended with FetusNumber, BBT, EstimateDueDate and the gestational age fields. Its
    /// hiding Clone is the one reached through the PatientObInfo property.
    /// </summary>
    [DataContract]
    public class PatientOBInfo : PatientGYNInfo
    {
        [DataMember]
        public int? FetusNumber { get; set; }
        [DataMember]
        public DateTime? BBT { get; set; } = DateTime.Parse("1900-1-1");
        [DataMember]
        public DateTime? EstimateDueDate { get; set; } = DateTime.Parse("1900-1-1");
        [DataMember]
        public int? GestationalAge { get; set; }
        [DataMember]
        public int? GestationalAgeOrigin { get; set; }

        /// <summary>
        /// Hides the base Clone through "new". The copy sets the obstetric fields plus the inherited
        /// LMP, AB, Ectopic, Gravida and Para.
        /// </summary>
        public new PatientOBInfo Clone()
        {
            return new PatientOBInfo
            {
                FetusNumber = FetusNumber,
                BBT = BBT,
                EstimateDueDate = EstimateDueDate,
                GestationalAge = GestationalAge,
                GestationalAgeOrigin = GestationalAgeOrigin,
                LMP = LMP,
                AB = AB,
                Ectopic = Ectopic,
                Gravida = Gravida,
                Para = Para
            };
        }

    }
    /// <summary>
    /// Base GYN section. Its Clone copies only the five fields declared here.
    /// </summary>
    [DataContract]
    public class PatientGYNInfo
    {
        [DataMember]
        public int? AB { get; set; }
        [DataMember]
        public string Ectopic { get; set; }
        [DataMember]
        public int? Gravida { get; set; }
        [DataMember]
        public DateTime? LMP { get; set; } = DateTime.Parse("1900-1-1");
        [DataMember]
        public int? Para { get; set; }

        public PatientGYNInfo Clone()
        {
            return new PatientGYNInfo
            {
                AB = AB,
                Ectopic = Ectopic,
                Gravida = Gravida,
                LMP = LMP,
                Para = Para
            };
        }
    }
    /// <summary>
    /// UR section holding PPSACoefficient and PSA as optional floats. Clone copies both.
    /// </summary>
    [DataContract]
    public class PatientURInfo
    {
        [DataMember]
        public float? PPSACoefficient { get; set; }
        [DataMember]
        public float? PSA { get; set; }
        public PatientURInfo Clone()
        {
            return new PatientURInfo
            {
                PPSACoefficient = PPSACoefficient,
                PSA = PSA
            };
        }
    }

    /// <summary>
    /// Animal-detail section with Species, Owner and Breed strings. Clone copies all three.
    /// </summary>
    [DataContract]
    public class PatientAnimalDetailInfo
    {
        [DataMember]
        public string Species { get; set; }
        [DataMember]
        public string Owner { get; set; }
        [DataMember]
        public string Breed { get; set; }

        public PatientAnimalDetailInfo Clone()
        {
            return new PatientAnimalDetailInfo
            {
                Species = Species,
                Owner = Owner,
                Breed = Breed
            };
        }
    }
}
