/*
 * Plain holder for a storage URL and an upgrade URL.
 */
namespace Alsaren.vCloud.Common.Client.Common.Models
{
    public class UpgradeUrlsModel
    {
        public string StorageUrl { get; set; }

        public string UpgradeUrl { get; set; }
    }
}
