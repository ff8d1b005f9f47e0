/*
 * Image-list settings: column count, gaps, image borders and a transparent-background flag.
 */
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IInputImageListElement : IElement, IReportElement
	{
		int Column { get; set; }
		bool HasGap { get; set; }
		bool HasImageBorder { get; set; }
		bool TransparentBackground { get; set; }
	}
}
