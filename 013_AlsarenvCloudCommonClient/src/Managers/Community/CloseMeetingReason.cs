/*
 * Meeting close reasons; two of them separate a remote user exit over Trtc from one over Rtmp.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public enum CloseMeetingReason
    {
        GeneralExit,
        ExitInRecient,
        RemoteUserExitFromTrtc,
        RemoteUserExitFromRtmp,
    }
}
