/*
 * Records, fixed at construction, whether SMS may be used for sharing.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Share
{
    public class ShareSetting
    {
        public bool IsCanUseSms { get; }

        public ShareSetting(bool isCanUseSms)
        {
            IsCanUseSms = isCanUseSms;
        }
    }
}
