/*
 * A block of images with a column count, a shared image size and a border flag.
 */
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IInputImageList : IBlockElement, IElement, IReportElement
	{
		int Column { get; set; }

		double ImageWidth { get; set; }

		double ImageHeight { get; set; }

		bool HasImageBorder { get; set; }
	}
}
