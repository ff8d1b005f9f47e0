/*
 * Fixed text with its string and an IgnoreUndo flag.
 */
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IStaticText : ITextElement, IInLineElemnt, IElement, IReportElement
	{
		string Text { get; set; }

		bool IgnoreUndo { get; set; }
	}
}
