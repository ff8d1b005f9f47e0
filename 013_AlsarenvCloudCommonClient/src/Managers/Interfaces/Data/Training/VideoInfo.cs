/*
 * Client-side description of a training video: identity, teacher, pricing and sales figures, view
 * count, documents, classes, categories, labels, and per-user watch and purchase flags. Three
 * read-only flags are worked out from Labels each time they are read. Classes and Categories start
 * as empty lists, so they can be enumerated without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Protocol.Messages.Client.Training.Video;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    // Video Information
    public class VideoInfo
    {
        #region Public Properties
        public string VideoId { get; set; }

        public string VideoName { get; set; }

        public string Description { get; set; }

        public string CoverToken { get; set; }

        public int Duration { get; set; }

        public string TeacherId { get; set; }

        public string TeacherName { get; set; }

        public DateTime CreateTime { get; set; }

        public int PaidCount { get; set; }

        public float PaidAllAmount { get; set; }

        /// <summary>
        /// Nullable, so a video can have no price at all, which is distinct from a price of 0.
        /// </summary>
        public float? VideoPrice { get; set; }

        public string VideoUrl { get; set; }

        public CurrencyType CurrencyType { get; set; }

        public int BrowsedCount { get; set; }

        public bool IsNew { get; set; }

        public bool CanUploadDocument { get; set; }

        public string FileName { get; set; }

        public string TeachingDocument { get; set; }

        public IReadOnlyList<StandardizedClassMessage> Classes { get; set; } = new List<StandardizedClassMessage>();

        public IReadOnlyList<StandardizedCategoryMessage> Categories { get; set; } = new List<StandardizedCategoryMessage>();

        /// <summary>
        /// Each derived flag is true only when Labels contains its one label; a null Labels list
        /// gives false and does not throw.
        /// </summary>
        public bool ForbiddenFastPlay
        {
            get
            {
                if (Labels != null)
                {
                    return Labels.Any(x => x == Protocol.Infrastructures.VideoLabels.公开课);
                }

                return false;
            }
        }

        public bool ForbiddenScreenShot
        {
            get
            {
                if (Labels != null)
                {
                    return Labels.Any(x => x == Protocol.Infrastructures.VideoLabels.禁止截图);
                }

                return false;
            }
        }
        public bool EnbalePDFRelation
        {
            get
            {
                if (Labels != null)
                {
                    return Labels.Any(x => x == Protocol.Infrastructures.VideoLabels.允许绑定课件);
                }

                return false;
            }
        }

        /// <summary>
        /// Replacing this list changes the three flags above on their next read, since they cache
        /// nothing.
        /// </summary>
        public IReadOnlyList<Protocol.Infrastructures.VideoLabels> Labels { get; set; }

        // 用户是否已经购买该视频
        public bool IsPaid { get; set; }

        public bool IfFinishedWatching { get; set; }

        public bool IfShowFinishedLogo { get; set; }
        #endregion
        public VideoInfo()
        {

        }
    }
}
