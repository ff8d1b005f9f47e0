/*
 * Holds one attached consultation file (an image or a PDF) with its upload token id, url and list
 * position. Its remove command raises OnRemoveFileEventHandler with the item's Id, so the owning
 * view model can drop the item from its list.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    /// <summary>
    /// 附件材料
    /// </summary>
    public class ConsultationFileMaterial
    {
        /// <summary>
        /// 附件材料ID(实际上是图片url拿到的TokenId，相当于就是一个唯一标识id)
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 附件名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 图片url
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 图片数据
        /// </summary>
        public byte[] ImageData { get; set; }
        /// <summary>
        /// 位置
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 是否为PDF格式
        /// </summary>
        public bool IsPdf { get; set; }
        public ButtonCommand RemoveImageCommand { get; }
        public event EventHandler<string> OnRemoveFileEventHandler;

        public ConsultationFileMaterial()
        {
            // The command has no removal logic of its own and only forwards to OnRemoveImage, so a
            // click with no subscriber does nothing.
            RemoveImageCommand = new ButtonCommand(OnRemoveImage, "");
        }

        private void OnRemoveImage(object obj)
        {
            OnRemoveFileEventHandler?.Invoke(this,Id);
        }
    }
}
