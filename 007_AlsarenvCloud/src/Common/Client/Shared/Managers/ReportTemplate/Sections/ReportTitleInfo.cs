/*
 * One entry in a report title section, holding its position, title kind, display type, text value
 * and a list of style settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate.Sections
{
	[DataContract]
	public class ReportTitleInfo
	{
		public ReportTitleInfo()
		{
			Styles = new List<StyleItem>();
		}

		[DataMember]
		public int Index { get; set; }

		[DataMember]
		public ReportTitleType ReportTitleType { get; set; }

		[DataMember]
		public List<StyleItem> Styles { get; set; }

		[DataMember]
		public DisplayType DisplayType { get; set; }

		[DataMember]
		public string Value { get; set; }

		public ReportTitleInfo Clone()
		{
			// Styles must not be null; each StyleItem is copied, so changing styles on the copy
			// leaves the original unchanged.
			var newInfo = new ReportTitleInfo
			{
				DisplayType = DisplayType,
				Index = Index,
				ReportTitleType = ReportTitleType,
				Styles = Styles.Select(s => s.Clone()).ToList(),
				Value = Value
			};
			return newInfo;
		}
	}
}
