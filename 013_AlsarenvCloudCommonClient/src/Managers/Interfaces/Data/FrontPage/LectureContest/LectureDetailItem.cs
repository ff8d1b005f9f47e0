namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// What changed on a contest entry: its hot count (by Value) or its poster (the image bytes).
    /// </summary>
    public class LectureDetailItem
    {
        public LectureDetailItemType Type { get; }
        public object Value { get; }
        public LectureDetailItem(LectureDetailItemType type, object value)
        {
            Type = type;
            Value = value;
        }
    }
}
