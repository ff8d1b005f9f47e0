using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// An answer item of a subject; IsAnswer marks the right ones, IsMyAnswer the user's choice.
    /// </summary>
    public class SubjectItemInfo : LocalDbModelBase
    {
        public string SubjectId { get; set; }
        public int Index { get; set; }
        public string Content { get; set; }
        public bool IsAnswer { get; set; }
        public bool IsMyAnswer { get; set; }
    }
}
