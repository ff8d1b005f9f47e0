using System;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// A message a user left on a contest entry.
    /// </summary>
    public class LectureContestLeaveMessage : IEntity
    {
        public string Id { get; set; }
        public DateTime CreateTime { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string Content { get; set; }
    }
}
