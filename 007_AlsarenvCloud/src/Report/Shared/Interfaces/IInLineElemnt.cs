namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    /// <summary>
    /// An element that lives inside a paragraph's element list.
    /// </summary>
    public interface IInLineElemnt : IElement, IReportElement
    {
    }
}
