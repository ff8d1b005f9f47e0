/*
 * Inline spacer sized by a unit count and a width.
 */
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    public interface ISpace : IInLineElemnt, IElement, IReportElement
	{
		int SpaceUnitCount { get; set; }
		double SpaceWidth { get; set; }
    }
}
