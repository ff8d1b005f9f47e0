/*
 * The two display states of a terminal screen: normal or full screen.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.RemoteDiagnosis
{
    public enum TerminalScreenState
    {
        Normal,
        FullScreen
    }
}
