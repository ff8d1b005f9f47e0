using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// An entry of a lecture contest with its poster; Index is its place in the shown ranking.
    /// </summary>
    public class LectureContestInfo : ImageInfoBase
    {
        public string ContestId { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public string HospitalName { get; set; }
        public float Score { get; set; }
        public int Hot { get; set; }
        public string ProfessionalName { get; set; }
        public int Index { get; set; }
    }
}
