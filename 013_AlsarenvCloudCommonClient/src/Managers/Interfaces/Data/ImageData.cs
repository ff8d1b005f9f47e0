/*
 * Internal file-storage model for an image: an id, a path and the raw bytes, with the bytes held
 * in a public field rather than a property.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    class ImageData : IFileStorage
    {
        /// <summary>
        /// 签名ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 路径
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 图片内容
        /// </summary>
        public byte[] ImageDatas;
    }
}
