/*
 * An inline line shape with a width and an RTBorderStyle.
 */
using Alsaren.vCloud.Report.Shared.Models;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface ILine : IShape, IInLineElemnt, IElement, IReportElement
	{
		double Width { get; set; }
		RTBorderStyle BorderStyle { get; set; }
	}
}
