/*
 * File-storage image model holding an id, the image bytes and a file extension; LogoImage and the
 * local exam image types build on it.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ImageModel : IFileStorage
    {
        /// <summary>
        /// 图片Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 图片字节内容
        /// </summary>
        public byte[] ImageBytes { get; set; }

        /// <summary>
        /// 文件拓展名
        /// </summary>
        public string FileExtension { get; set; }
    }
}
