/*
 * A fixed image whose content is a byte array.
 */
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IStaticImage : IImage, IInLineElemnt, IElement, IReportElement
	{
		byte[] Source { get; set; }
	}
}
