/*
 * A cell that holds blocks the way a template body does, with its own background, borders,
 * min-or-fixed sizing, and events for background and border changes.
 */
using System;
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Models;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	[DataContract(Namespace = "")]
	public enum WidthTypeEnum
	{
		[EnumMember()]
		MinValue,
		[EnumMember()]
		FixedValue
	}

	public interface ICell : IElement, IReportElement, IReportTemplateBody
	{
		RTColor Background { get; set; }
		WidthTypeEnum WidthType { get; set; }
		/// <summary>
		/// HeightType reuses WidthTypeEnum to choose MinValue or FixedValue for the height.
		/// </summary>
		WidthTypeEnum HeightType { get; set; }
		Borders Borders { get; }
		void ClearBlocks();

		event EventHandler OnCellBackGroundChanged;

		event EventHandler OnBordersChanged;
	}
}
