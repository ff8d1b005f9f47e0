/*
 * AccessTokenResult carries one access-token record. It holds the owning user, product, numeric
 * platform type, token text, active flag, version and a creation time stored as a long.
 */
namespace vCloud.Utils.Results
{
    public class AccessTokenResult
    {
        public string userId { get; set; }
        public string product { get; set; }
        public int platformType { get; set; }
        public string id { get; set; }
        public string accessToken { get; set; }
        public bool active { get; set; }
        public string version { get; set; }
        public long createDate { get; set; }


    }
}
