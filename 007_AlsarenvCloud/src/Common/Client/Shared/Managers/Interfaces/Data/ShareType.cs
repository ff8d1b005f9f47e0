/*
 * What a share carries: a live session or an exam record.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum ShareType
    {
        Live,
        ExamRecord
    }

}
