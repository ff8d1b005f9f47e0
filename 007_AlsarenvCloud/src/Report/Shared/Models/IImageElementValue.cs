namespace Alsaren.vCloud.Report.Shared.Models
{
    /// <summary>
    /// An element value that holds one image (file or buffer).
    /// </summary>
    public interface IImageElementValue : IElementValue
    {
    }
}
