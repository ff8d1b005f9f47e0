/*
 * Holds the raw bytes of one local exam image for display on a page. The bytes are fixed at
 * construction and exposed read-only to the view.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 本地检查图片页ViewModel
    /// </summary>
    public class LocalExamImagePageViewModel : BasePageViewModel, ILocalExamImagePageViewModel
    {

        /// <summary>
        /// 图像字节流
        /// </summary>
        public byte[] ImageBytes { get; }

        /// <summary>
        /// 本地检查图片页ViewModel
        /// </summary>
        public LocalExamImagePageViewModel(byte[] imageBytes)
        {
            // Stores the array reference as passed. No null check or validation happens here.
            ImageBytes = imageBytes;
        }

    }
}
