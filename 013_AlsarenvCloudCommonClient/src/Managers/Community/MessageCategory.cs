/*
 * Message display categories, mostly as Other and My pairs for each content kind (text, audio,
 * exam record, image, live, live talking, RTC live talking, video), plus System and three Self
 * kinds.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public enum MessageCategory
    {
        System,
        OtherText,
        OtherAudio,
        OtherExamRecord,
        OtherImage,
        OtherLive,
        OtherLiveTalking,
        MyText,
        MyAudio,
        MyExamRecord,
        MyImage,
        MyLive,
        MyLiveTalking,
        SelfAudio,
        SelfImage,
        MyRTCLiveTalking,
        OtherRTCLiveTalking,
        MyVideo,
        OtherVideo,
        SelfVideo
    }
}
