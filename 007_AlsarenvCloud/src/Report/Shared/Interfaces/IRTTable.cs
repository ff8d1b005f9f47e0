/*
 * A grid that adds an AutoHide flag.
 */
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IRTTable : IGrid, IBlockElement, IElement, IReportElement
	{
		bool AutoHide { get; set; }
	}
}
