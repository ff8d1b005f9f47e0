/*
 * An inline shape with a stroke colour and a stroke thickness.
 */
using Alsaren.vCloud.Report.Shared.Models;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    public interface IShape : IInLineElemnt, IElement, IReportElement
	{
		RTColor Stroke { get; set; }
		double Thickness { get; set; }
	}
}
