/*
 * Chat message kinds with explicit values: 0 for system, 1 to 6 for messages from other devices,
 * and 7 to 12 for the same kinds from my device. 13 and 14 are self-device audio and image, and 15
 * and 16 are RTC live talking.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    public enum MessageCategory
    {
        #region System default

        System = 0,

        #endregion

        #region other devices

        OtherText = 1,

        OtherAudio = 2,

        OtherExamRecord = 3,

        OtherImage = 4,

        OtherLive = 5,

        OtherLiveTalking = 6,

        #endregion

        #region My device

        /// <summary>
        /// Each My value is its Other counterpart plus six, for example OtherText 1 and MyText 7.
        /// </summary>
        MyText = 7,

        MyAudio = 8,

        MyExamRecord = 9,

        MyImage = 10,

        MyLive = 11,

        MyLiveTalking = 12,

        #endregion

        #region Self device

        SelfAudio = 13,

        SelfImage = 14,

        #endregion

        #region RTC live talking

        /// <summary>
        /// RTC视频会诊
        /// </summary>
        MyRTCLiveTalking = 15,

        /// <summary>
        /// 对方RTC视频会诊
        /// </summary>
        OtherRTCLiveTalking = 16,
        #endregion

    }
}
