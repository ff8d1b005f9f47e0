using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// The publicity block of the home page: an image and two lines of text.
    /// </summary>
    public class HomepagePublicityInfo : LocalDbModelBase
    {
        public string ImageToken { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        [CustomIgnore]
        public byte[] ImageData { get; set; }
    }
}
