using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// Printer driver metadata with its file token, local path and size.
    /// </summary>
    public class PrinterDrive
    {


        public string Id { get; set; }

        /// <summary>
        /// 驱动名字
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// 驱动文件ID
        /// </summary>
        public string FileToken { get; set; }

        /// <summary>
        /// Byte count; SizeString divides it by 1024 twice.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 驱动文件地址
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// For example, 3145728 gives "3.00MB". The decimal separator follows the current culture.
        /// </summary>
        public string SizeString => string.Format("{0:F2}MB", Size / 1024.0 / 1024.0);

        /// <summary>
        /// 打印机制造商
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 驱动版本
        /// </summary>
        public string Version { get; set; }


        /// <summary>
        /// 支持打印机型号
        /// </summary>
        public IEnumerable<string> SupportedPrinterModels { get; set; }

        /// <summary>
        /// 支持的平台
        /// </summary>
        public string SupportedPlatform { get; set; }
    }
}
