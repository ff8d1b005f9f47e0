using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// A front-page record with a stored image (or video and its first frame), downloaded by its token.
    /// </summary>
    public abstract class ImageInfoBase : LocalDbModelBase
    {
        public string Token { get; set; }
        public string FirstImageToken { get; set; }
        public bool IsVideo { get; set; }
        [CustomIgnore]
        public FrontPageImageData Data { get; set; }
        [CustomIgnore]
        public FrontPageImageData FirstImageData { get; set; }
    }
}
