/*
 * Page-number text shown as the number alone or with the total, chosen by PageNumberStyle.
 */
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	[DataContract(Namespace = "")]
	public enum PageNumberStyle
	{
		[EnumMember()]
		Number,
		[EnumMember()]
		NumberAndTotalNumber
	}

	public interface IPageNumberElement : ITextElement, IInLineElemnt, IElement, IReportElement
	{
		PageNumberStyle PageNumberStyle { get; set; }
	}
}
