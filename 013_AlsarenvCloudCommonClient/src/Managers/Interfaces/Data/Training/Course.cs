/*
 * Training course model that adds a title and the industry and special-type id lists, read from
 * JSON, to CourseCreatedBrief.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    /// <summary>
    /// 培训
    /// </summary>
    public class Course : CourseCreatedBrief
    {
        /// <summary>
        /// 题目
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// 培训行业列表
        /// </summary>
        [JsonProperty("industryId")]
        public ObservableCollection<string> Industries { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// 培训特色类型列表
        /// </summary>
        [JsonProperty("specialTypeId")]
        public ObservableCollection<string> Specials { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Joins the industry entries with " + " on every read, so ["a","b"] gives "a + b" and an
        /// empty list gives "". Industries must not be null.
        /// </summary>
        public string IndustriesListShow => string.Join(" + ", Industries);
    }
}
