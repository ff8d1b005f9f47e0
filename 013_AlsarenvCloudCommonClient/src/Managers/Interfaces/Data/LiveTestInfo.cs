/*
 * Two immutable sets of values implementing ILiveTestInfo. RtcTestInfo holds RoomId, AppId,
 * UserSign and UserId, and RtmpTestInfo holds a push URL and a pull URL. The constructors fix all
 * of them through get-only properties.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class RtcTestInfo : ILiveTestInfo
    {
        public int RoomId { get;}
        public int AppId { get;}
        public string UserSign { get;}
        public string UserId { get; }

        public RtcTestInfo(int roomId,int appid,string userSign,string userId)
        {
            RoomId = roomId;
            AppId = appid;
            UserSign = userSign;
            UserId = userId;
        }
    }
    public class RtmpTestInfo : ILiveTestInfo
    {
        public string PushUrl { get; }
        public string PullUrl { get; }

        public RtmpTestInfo(string pushUrl, string pullUrl)
        {
            PushUrl = pushUrl;
            PullUrl = pullUrl;
        }
    }
}
