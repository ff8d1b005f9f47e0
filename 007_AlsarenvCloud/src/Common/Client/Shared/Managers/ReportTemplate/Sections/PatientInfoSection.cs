/*
 * Report section listing patient fields, with a column count for laying them out as text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections
{
	[DataContract]
	public class PatientInfoSection : ReportSection
	{
		[DataMember]
		public int DisplayColumns { get; set; }

		[DataMember]
		public List<PatientInfo> PatientInfos { get; set; }


		public PatientInfoSection()
		{
			DisplayType = DisplayType.Text;
			SectionType = ReportSectionType.PatientInfo;
			PatientInfos = new List<PatientInfo>();
		}

		/// <summary>
		/// DisplayType and SectionType are not copied; the constructor sets them to Text and
		/// PatientInfo. PatientInfos must not be null, and each entry is copied through its own
		/// Clone.
		/// </summary>
		public override ReportSection Clone()
		{
			var newSection = new PatientInfoSection
			{
				DisplayColumns = DisplayColumns,
				Index = Index,
				Name = Name,
				PatientInfos = PatientInfos.Select(i => i.Clone()).ToList()
			};
			return newSection;
		}
	}
}
