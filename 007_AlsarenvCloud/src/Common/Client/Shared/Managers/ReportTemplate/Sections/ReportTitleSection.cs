/*
 * Report section holding the report title entries, laid out in mixed display mode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate.Sections
{
	[DataContract]
	public class ReportTitleSection : ReportSection
	{
		[DataMember]
		public List<ReportTitleInfo> ReportTitels { get; set; }

		public ReportTitleSection()
		{
			DisplayType = DisplayType.Mixed;
			SectionType = ReportSectionType.ReportTitle;
			ReportTitels = new List<ReportTitleInfo>();
		}

		public override ReportSection Clone()
		{
			// DisplayType and SectionType come from the constructor (Mixed and ReportTitle) and
			// are not copied. ReportTitels must not be null, and each entry is deep copied through
			// ReportTitleInfo.Clone.
			var newSection = new ReportTitleSection
			{
				Index = Index,
				Name = Name,
				ReportTitels = ReportTitels.Select(t => t.Clone()).ToList()
			};
			return newSection;
		}
	}
}
