/*
 * Carries one flag, fixed in the constructor, that tells whether SMS sharing can be used.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Share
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
