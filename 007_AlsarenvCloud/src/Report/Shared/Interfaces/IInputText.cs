namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    /// <summary>
    /// An editable text element; its value lives in the report's element values.
    /// </summary>
    public interface IInputText : ITextElement, IInLineElemnt, IElement, IReportElement, IInputElement
    {
    }
}
