using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 相机数据类
    /// </summary>
    public class CameraDatas
    {
        /// <summary>
        /// 内容地址
        /// </summary>
        public IntPtr BaseAddress { get; }

        /// <summary>
        /// 每行的字节数
        /// </summary>
        public int BytesPerRow { get; }

        /// <summary>
        /// 宽
        /// </summary>
        public int Width { get; }

        /// <summary>
        /// 高
        /// </summary>
        public int Height { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="baseAddress">内容地址</param>
        /// <param name="bytesPerRow">每行的字节数</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        public CameraDatas(IntPtr baseAddress, int bytesPerRow, int width, int height)
        {
            // The address points at memory that this type does not own or free; it is valid only
            // as long as its owner keeps it.
            BaseAddress = baseAddress;
            // Bytes per row can exceed width times pixel size because of row padding, so rows must
            // be stepped by this value.
            BytesPerRow = bytesPerRow;
            Width = width;
            Height = height;
        }
    }
}
