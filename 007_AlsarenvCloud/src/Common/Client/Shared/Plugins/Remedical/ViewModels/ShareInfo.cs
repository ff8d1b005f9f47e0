/*
 * Plain data for the dialog shown before a message is sent: the target app, title, text, image URL
 * and link URL, with no checks on any value.
 */
using Alsaren.vCloud.Common.Client.Common.Enums;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 发送message前弹出的对话框上的信息
    /// </summary>
    public  class ShareInfo
    {
        public AppEnum Target { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public string ImageUrl { get; set; }
        /// <summary>
        /// 分享链接
        /// </summary>
        public string Url { get; set; }
    }
}
