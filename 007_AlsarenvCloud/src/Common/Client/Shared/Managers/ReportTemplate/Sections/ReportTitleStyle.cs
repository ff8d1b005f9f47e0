/*
 * Serializable style settings, each a key of type StyleTyle with a string value, kept either in a
 * title style list or used on their own.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.ReportTemplate.Sections
{
	[DataContract]
	public class ReportTitleStyle
	{
		/// <summary>
		/// Not initialized here, so the list stays null until it is set.
		/// </summary>
		[DataMember]
		public List<StyleItem> TitleStyles { get; set; }
	}

	[DataContract]
	public class StyleItem
	{
		[DataMember]
		public StyleTyle Key { get; set; }

		[DataMember]
		public string Value { get; set; }

		/// <summary>
		/// Both fields are copied, and since a string cannot be changed, sharing Value with the
		/// copy is harmless.
		/// </summary>
		public StyleItem Clone()
		{
			return new StyleItem
			{
				Key = Key,
				Value = Value
			};
		}
	}
	
}
