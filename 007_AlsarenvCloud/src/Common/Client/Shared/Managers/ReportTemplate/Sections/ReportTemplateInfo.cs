/*
 * Report template serialized as a data contract: an ordered list of sections, body styles, a name
 * and two layout switches. Id and IsCustom are marked IgnoreDataMember, so they are not serialized
 * with the rest. Because ReportSection.Clone is virtual, a cloned template keeps each section's
 * subclass, such as title or patient info sections, together with that subclass's list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Alsaren.vCloud.Common.Client.Common.Interfaces;

using SkiaSharp;
using Alsaren.IUS.Common.Interfaces;


namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate.Sections
{
	[DataContract]
	public class ReportTemplateInfo : IFileStorage
	{
		public ReportTemplateInfo()
		{
			// Only Sections gets an empty list here; MainBodyStyles stays null until it is set.
			Sections = new List<ReportSection>();
		}


		[DataMember]
		public List<ReportSection> Sections { get; set; }

		[DataMember]
		public List<StyleItem> MainBodyStyles { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public bool ShowSeparator { get; set; }

		[DataMember]
		public bool ShowSectionTitleBackground { get; set; }


		[IgnoreDataMember]
		public string Id { get; set; }

		[IgnoreDataMember]
		public bool IsCustom { get; set; }

		/// <summary>
		/// Deep copy that keeps Id and IsCustom. A null MainBodyStyles stays null; Sections must not be null, or
		/// Select throws.
		/// </summary>
		public ReportTemplateInfo Clone()
		{
			var model = new ReportTemplateInfo
			{
				Id = Id,
				IsCustom = IsCustom,
				MainBodyStyles = MainBodyStyles?.Select(s => s.Clone()).ToList(),
				Name = Name,
				Sections = Sections.Select(s => s.Clone()).ToList(),
				ShowSectionTitleBackground = ShowSectionTitleBackground,
				ShowSeparator = ShowSeparator
			};

			return model;
		}

	}
}
