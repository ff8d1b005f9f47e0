/*
 * ImageStretch chooses how an image fills its box; IImage is an inline element with that mode and
 * a double width and height.
 */
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	[DataContract(Namespace = "")]
	public enum ImageStretch
	{
		[EnumMember()]
		None,
		[EnumMember()]
		Fill,
		[EnumMember()]
		Uniform,
		[EnumMember()]
		UniformToFill
	}

	public interface IImage : IInLineElemnt, IElement, IReportElement
	{
		ImageStretch Stretch { get; set; }

		double Width { get; set; }

		double Height { get; set; }
	}
}
