/*
 * Channel id and download URL are fixed at construction; the upload URL stays null until assigned.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ChannelData
    {
        public string Id { get; }

        public string DownLoadUrl { get;}

        public string UpLoadUrl { get; set; }

        public ChannelData(string id, string downLoadUrl)
        {
            Id = id;
            DownLoadUrl = downLoadUrl;
        }
    }
}
