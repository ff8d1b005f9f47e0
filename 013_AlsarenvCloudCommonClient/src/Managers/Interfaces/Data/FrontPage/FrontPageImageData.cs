using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// The bytes of a downloaded front-page image, stored as a file under its token id.
    /// </summary>
    public class FrontPageImageData : IFileStorage
    {
        public string Id { get; set; }
        public byte[] ImageDatas { get; set; }
        public string Path { get; set; }
        public bool IsVideo { get; set; }
    }
}
