/*
 * An input image that adds an optional border.
 */
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IInputImage : IImage, IInLineElemnt, IElement, IReportElement, IInputElement
	{
		bool HasBorder { get; set; }
	}
}
