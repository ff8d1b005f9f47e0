/*
 * Base contract for report template elements: index, parent, tag, layout and margin, plus cloning,
 * deletion with undo, and a visibility check against a report.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IElement : IReportElement
	{
		int Index { get; set; }

		IReportElement Parent { get; set; }
		ElementTag Tag { get; set; }
        MeasureTag MeasureTag { get; set; }
		HorizontalLayout HorizontalAlignment { get; set; }
		VerticalLayout VerticalAlignment { get; set; }
		RTThickness Margin { get; set; }
		ElementType ElementType { get; }

		ReportTemplateDocument GetReportTemplateDocument();
		IElement Clone();
		ElementTag GetFetusTag();
        IEnumerable<IElement> GetLogicalAncestry();
		bool IsVisibleIn(Alsaren.vCloud.Report.Shared.Models.ReportInfo reportInfo);
		void Delete();
		/// <summary>
		/// isHeader is nullable, so null is a third case beside true and false; originalIndex is
		/// the position to restore.
		/// </summary>
		void UnDelete(bool? isHeader, int originalIndex);
		void UpdateElementProperty(IElement element);
		event EventHandler OnElementPropertyChanged;
	}
}
