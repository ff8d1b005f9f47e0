namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// An agent exam with its first video (null when it has none).
    /// </summary>
    public class ExamAndVideosInfo
    {
        public ExamInfo ExamInfo { get; }
        public ExamVideoInfo ExamVideoInfo { get; }
        public ExamAndVideosInfo(ExamInfo examInfo, ExamVideoInfo examVideoInfo)
        {
            ExamInfo = examInfo;
            ExamVideoInfo = examVideoInfo;
        }
    }
}
