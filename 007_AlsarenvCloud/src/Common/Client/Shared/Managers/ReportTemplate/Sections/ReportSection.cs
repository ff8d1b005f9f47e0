/*
 * Base for report template sections, holding the name, order index, display type and section kind
 * that are serialized with a template.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate.Sections
{
	[DataContract]
	public class ReportSection
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int Index { get; set; }

		[DataMember]
		public DisplayType DisplayType { get; set; }

		[DataMember]
		public ReportSectionType SectionType { get; set; }

		/// <summary>
		/// Copies the four shared fields; subclasses override this so their own lists are copied
		/// too.
		/// </summary>
		public virtual ReportSection Clone()
		{
			return new ReportSection
			{
				DisplayType = DisplayType,
				Index = Index,
				Name = Name,
				SectionType = SectionType
			};
		}
	}
	
}
