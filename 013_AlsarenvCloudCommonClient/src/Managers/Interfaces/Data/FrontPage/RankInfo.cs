namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// A line of an exam ranking.
    /// </summary>
    public class RankInfo
    {
        public string Name { get; set; }
        public int Ranking { get; set; }
        public string HospitalName { get; set; }
        public double Score { get; set; }
    }
}
