using System;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class LocalVideo : LocalDbModelBase
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 封面
        /// </summary>
        public string PosterToken { get; set; }

        /// <summary>
        /// 时长，单位为秒
        /// <remarks>为Zero时表示未知</remarks>
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// 视频大小，单位为K
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 服务器视频地址
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Importance level of the video.
        /// </summary>
        public VideoImportance Importance { get; set; }

        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreatorId { get; set; }

        /// <summary>
        /// Access permissions of the video.
        /// </summary>
        public VideoPermissions Permissions { get; set; }

        /// <summary>
        /// 创建时间（UTC时间）
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 更新时间（UTC时间）
        /// </summary>
        public DateTime UpdateTime { get; set; }
        
        /// <summary>
        /// 商品货币类型
        /// </summary>
        public CurrencyType CurrencyType { get; set; }

        /// <summary>
        /// 单价，货币类型为免费，则价格为零
        /// </summary>
        public float Price { get; set; }
        
        /// <summary>
        /// Whether the video has been paid for.
        /// </summary>
        public bool IsPaid { get; set; }
    }
}
