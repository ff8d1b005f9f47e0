using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// A contest entry changed.
    /// </summary>
    public class LectureDetailUpdateArgs : EventArgs
    {
        public string Id { get; }
        public LectureDetailItem Item { get; }
        public LectureDetailUpdateArgs(string id, LectureDetailItem item)
        {
            Id = id;
            Item = item;
        }
    }
}
