/*
 * Progress states: one ongoing state and three end states.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum
{
    public enum RmProgressStatusEnum
    {
        Progressing,
        Finished,
        Canceled,
        Failed
    }
}
