namespace Alsaren.vCloud.Report.Shared.Models
{
    /// <summary>
    /// An element value that holds one image (file or buffer).
    /// </summary>
    public interface IImageElementValue : IElementValue
    {
        /// <summary>
        /// The value as text: a file image's file name / token (the client's report editor stores AI diagnosis
        /// images under it); null for a buffer image.
        /// </summary>
        string Value { get; }

        /// <summary>The image data when it is loaded (a file image's buffer); otherwise null.</summary>
        Alsaren.IUS.Common.IO.IBuffer ImageBuffer { get; }
    }
}
