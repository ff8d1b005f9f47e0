/*
 * Date-time text input with a format string, a real-time flag and a show toggle.
 */
namespace Alsaren.vCloud.Report.Shared.Interfaces
{    
    public interface IDateTimeElement : ITextElement, IInLineElemnt, IElement, IReportElement, IInputElement
	{
		string DateTimeFormat { get; set; }
		bool IsRealTime { get; set; }
        bool ShowEnabled { get; set; }        
	}
}
