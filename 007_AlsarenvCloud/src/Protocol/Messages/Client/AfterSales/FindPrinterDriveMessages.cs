/*
 * Defines two generations of printer-drive messages. Each generation has a drive-info record and a
 * result that carries a list of those records, and the newer generation also has a paged search
 * request. Each class is bound to its own AfterSalesTagId through MessageClass, and each property
 * is bound to a tag through MessageMember or MessageListMember, so the wire format depends on the
 * tags rather than the property names. The two info records share every property tag, and the
 * newer record adds SupportedPlatform. The two results differ only in their list tags and element
 * type. Every Convert hides the base member with new static and passes the message to
 * ConvertToMessage for its own type.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using Alsaren.IUS.Common.Transfer;

    #region 适配旧客户端消息
    /// <summary>
    /// 打印机执行文件信息的消息-该消息已经弃用，保留用于兼容1.5.17及以下版本终端自动升级打印机插件功能
    /// </summary>
    [MessageClass(AfterSalesTagId.PrinterDriveInfoMessage)]
    internal class PrinterDriveInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 打印机板卡驱动ID
        /// </summary>
        [MessageMember(AfterSalesTagId.PrinterDriveId)]
        public string Id
        {
            // Id is bound to the PrinterDriveId tag rather than a tag named after the property, so
            // renaming Id does not change which tag it maps to.
            get;
            set;
        }

        /// <summary>
        /// 打印机板卡驱动名称
        /// </summary>
        [MessageMember(AfterSalesTagId.Name)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(AfterSalesTagId.CreateTime)]
        public DateTime CreateTime
        {
            // CreateTime is a DateTime value type, so if nothing assigns it, it reads
            // DateTime.MinValue rather than null.
            get;
            set;
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        [MessageMember(AfterSalesTagId.Size)]
        public int Size
        {
            // Size is an int, which caps it at 2,147,483,647; a larger size cannot be held in this
            // member.
            get;
            set;
        }

        /// <summary>
        /// 文件对应Token服务
        /// </summary>
        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken
        {
            // FileToken is carried as an opaque string; this class neither builds it nor checks
            // it.
            get;
            set;
        }

        /// <summary>
        /// 制造商
        /// </summary>
        [MessageMember(AfterSalesTagId.Manufacturer)]
        public string Manufacturer
        {
            get;
            set;
        }

        /// <summary>
        /// 版本
        /// </summary>
        [MessageMember(AfterSalesTagId.Version)]
        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// 支持的打印机经销项目
        /// </summary>
        [MessageListMember(AfterSalesTagId.SupportedPrinterModels,AfterSalesTagId.Name)]
        public IEnumerable<string> SupportedPrinterModels
        {
            // The list is paired with the Name tag, the same tag the Name property uses, so
            // AfterSalesTagId.Name appears in two roles within this class.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static PrinterDriveInfoMessage Convert(Message message)
        {
            // Because it is declared new static, this method is reached only when called through
            // PrinterDriveInfoMessage; a call made through the base type reaches the base Convert
            // instead.
            return ConvertToMessage<PrinterDriveInfoMessage>(message);
        }
    }

    /// <summary>
    /// 搜索到的打印机列表-该消息已经弃用，保留用于兼容1.5.17及以下版本终端自动升级打印机插件功能
    /// </summary>
    [MessageClass(AfterSalesTagId.FindPrinterDrivesResult)]
    internal class FindPrinterDrivesResult : DictionaryMessage
    {
        /// <summary>
        /// 打印机执行文件的序列
        /// </summary>
        [MessageListMember(AfterSalesTagId.PrinterDrives, AfterSalesTagId.PrinterDrive) ]
        public IReadOnlyList<PrinterDriveInfoMessage> PrinterDrives
        {
            // Elements are the older PrinterDriveInfoMessage under the PrinterDrives and
            // PrinterDrive tags, while the newer result uses PrinterDrives1 and PrinterDrive1,
            // which keeps the two result shapes on separate tags.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindPrinterDrivesResult Convert(Message message)
        {
            return ConvertToMessage<FindPrinterDrivesResult>(message);
        }
    }
    #endregion

    /// <summary>
    /// 打印机执行文件信息的消息
    /// </summary>
    [MessageClass(AfterSalesTagId.PrinterDriveInfoMessage1)]
    internal class PrinterDriveInfoMessage1 : DictionaryMessage
    {
        /// <summary>
        /// 打印机板卡驱动ID
        /// </summary>
        [MessageMember(AfterSalesTagId.PrinterDriveId)]
        public string Id
        {
            // PrinterDriveInfoMessage1 reuses every property tag of PrinterDriveInfoMessage; the
            // two are told apart only by the class tag and the extra SupportedPlatform member.
            get;
            set;
        }

        /// <summary>
        /// 打印机板卡驱动名称
        /// </summary>
        [MessageMember(AfterSalesTagId.Name)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(AfterSalesTagId.CreateTime)]
        public DateTime CreateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        [MessageMember(AfterSalesTagId.Size)]
        public int Size
        {
            get;
            set;
        }

        /// <summary>
        /// 文件对应Token服务
        /// </summary>
        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken
        {
            get;
            set;
        }

        /// <summary>
        /// 制造商
        /// </summary>
        [MessageMember(AfterSalesTagId.Manufacturer)]
        public string Manufacturer
        {
            get;
            set;
        }

        /// <summary>
        /// 版本
        /// </summary>
        [MessageMember(AfterSalesTagId.Version)]
        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// 支持的打印机经销项目
        /// </summary>
        [MessageListMember(AfterSalesTagId.SupportedPrinterModels, AfterSalesTagId.Name)]
        public IEnumerable<string> SupportedPrinterModels
        {
            // As in the older record, the list is paired with the Name tag, which the Name
            // property also uses.
            get;
            set;
        }

        /// <summary>
        /// 支持的平台类型
        /// </summary>
        [MessageMember(AfterSalesTagId.SupportedPlatform)]
        public string SupportedPlatform
        {
            // SupportedPlatform is a free string with no set of allowed values in this class, and
            // it is the one member the older record lacks.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static PrinterDriveInfoMessage1 Convert(Message message)
        {
            // Hides the base Convert, so callers must call it on PrinterDriveInfoMessage1 to get
            // this type back.
            return ConvertToMessage<PrinterDriveInfoMessage1>(message);
        }
    }

    /// <summary>
    /// 搜索打印机执行文件请求消息
    /// </summary>
    [MessageClass(AfterSalesTagId.FindPrinterDrivesRequest1)]
    internal class FindPrinterDrivesRequest1 : ClientRequestMessage
    {
        /// <summary>
        /// 搜索关键字
        /// </summary>
        [MessageMember(AfterSalesTagId.Keyword)]
        public string Keyword
        {
            // Keyword is sent as given; this class does not check it for null or empty.
            get;
            set;
        }

        /// <summary>
        /// 每页记录的最大数目
        /// </summary>
        [MessageMember(AfterSalesTagId.PageSize)]
        public int PageSize
        {
            // PageSize and PageIndex are plain ints with no range check here, so zero or negative
            // values pass through unchanged; this class does not fix whether PageIndex counts from
            // zero or one.
            get;
            set;
        }

        /// <summary>
        /// 页号
        /// </summary>
        [MessageMember(AfterSalesTagId.PageIndex)]
        public int PageIndex
        {
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindPrinterDrivesRequest1 Convert(Message message)
        {
            return ConvertToMessage<FindPrinterDrivesRequest1>(message);
        }
    }

    /// <summary>
    /// 搜索到的打印机列表
    /// </summary>
    [MessageClass(AfterSalesTagId.FindPrinterDrivesResult1)]
    internal class FindPrinterDrivesResult1 : DictionaryMessage
    {
        /// <summary>
        /// 打印机执行文件的序列
        /// </summary>
        [MessageListMember(AfterSalesTagId.PrinterDrives1, AfterSalesTagId.PrinterDrive1) ]
        public IReadOnlyList<PrinterDriveInfoMessage1> PrinterDrives
        {
            // Elements are PrinterDriveInfoMessage1, so each drive in this result can carry
            // SupportedPlatform, which FindPrinterDrivesResult cannot.
            get;
            set;
        }

        /// <summary>
        /// 从字典消息转化为消息对象
        /// </summary>
        /// <param name="message"> 原消息</param>
        /// <returns> 转化后的消息对象</returns>
        public new static FindPrinterDrivesResult1 Convert(Message message)
        {
            // Hides the base Convert; call it on FindPrinterDrivesResult1 to get the newer result
            // type.
            return ConvertToMessage<FindPrinterDrivesResult1>(message);
        }
    }
}
