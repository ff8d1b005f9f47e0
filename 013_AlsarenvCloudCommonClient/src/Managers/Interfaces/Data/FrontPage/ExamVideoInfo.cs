using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// A video of an agent exam: what to play and how long it must be watched.
    /// </summary>
    public class ExamVideoInfo
    {
        public string VideoId { get; set; }
        public string VideoName { get; set; }
        public DateTime CreateTime { get; set; }
        public int LearningMinutes { get; set; }
        public int Duration { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
        public string PosterToken { get; set; }
    }
}
