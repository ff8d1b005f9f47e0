namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// An image or video of an exam subject.
    /// </summary>
    public class SubjectImageInfo : ImageInfoBase
    {
        public string SubjectId { get; set; }
    }
}
