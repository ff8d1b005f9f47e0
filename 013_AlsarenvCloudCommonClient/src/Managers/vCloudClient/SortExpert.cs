/*
 * Carries a user's id, names and hospital with an integer Sort value, as plain settable properties
 * with no behaviour.
 */
namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class SortExpert
    {
        public string UserId { get; set; }

        public string UserName { get; set; }

        public string ShowName { get; set; }

        public string HospitalId { get; set; }

        public int Sort { get; set; }
    }
}
