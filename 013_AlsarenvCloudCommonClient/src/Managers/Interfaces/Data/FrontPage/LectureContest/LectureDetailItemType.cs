namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// 讲座赛事 详情item类型
    /// </summary>
    public enum LectureDetailItemType
    {
        /// <summary>
        /// 热点
        /// </summary>
        Hot,
        /// <summary>
        /// 海报
        /// </summary>
        Poster,
    }
}
