/*
 * Holds a video as a local database record with its descriptive details, URL, importance, creator
 * and permissions, timestamps and pricing with currency and payment flag. The class declares no
 * constructor or initializers of its own, so its strings start null, its numbers at zero and its
 * DateTime fields at DateTime.MinValue.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class LocalVideo : LocalDbModelBase
    {
        public string Title { get; set; }

        public string PosterToken { get; set; }

        public int Duration { get; set; }

        public int Size { get; set; }

        public string Description { get; set; }

        public string Url { get; set; }

        public VideoImportance Importance { get; set; }

        public string CreatorId { get; set; }

        public VideoPermissions Permissions { get; set; }

        public DateTime CreateTime { get; set; }

        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 幣別
        /// </summary>
        public Protocol.Infrastructures.OrderForms.CurrencyType CurrencyType { get; set; }

        /// <summary>
        /// 價格
        /// </summary>
        public float Price { get; set; }

        /// <summary>
        /// 是否已經付費
        /// </summary>
        public bool IsPaid { get; set; }
    }
}
