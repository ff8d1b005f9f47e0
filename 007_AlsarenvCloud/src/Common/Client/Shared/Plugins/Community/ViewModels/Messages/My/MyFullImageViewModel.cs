/*
 * Holds the bytes of an image file for full-screen display, read synchronously and in full during
 * construction. The path is used exactly as passed. If no file exists there, DisplayImage stays
 * null. IsLoading is always false because nothing is loaded afterwards.
 */
using System.IO;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    /// <summary>
    /// 全屏图片显示ViewModel。
    /// </summary>
    class MyFullImageViewModel : ViewModel, IFullImageViewModel
    {
        /// <summary>
        /// 要显示的图片字节数组。
        /// </summary>
        public byte[] DisplayImage { get; }

        /// <summary>
        /// 图片是否正在加载。
        /// </summary>
        public bool IsLoading { get; }

        /// <summary>
        /// 初始化MyFullImageViewModel的新实例。
        /// </summary>
        /// <param name="imagePath">图片本地存储的相对地址。</param>
        public MyFullImageViewModel(string imagePath)
        {
            IsLoading = false;
            if (File.Exists(imagePath))
            {
                DisplayImage = File.ReadAllBytes(imagePath);
            }
        }
    }
}
