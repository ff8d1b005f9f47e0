/*
 * Guide steps from StartGuide to FinishGuide; implicit values follow declaration order.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public enum StepType
    {
        StartGuide,
        AddTerminalGuide,
        SelectAddModeGuide,
        ScanQrGuide,
        InpuTerminalInfoGuide,
        FinishGuide
    }
}
