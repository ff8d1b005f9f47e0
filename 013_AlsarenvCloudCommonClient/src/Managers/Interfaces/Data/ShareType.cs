/*
 * Kinds of shared content: live, exam record, consultation, exam image, wonderful case.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 分享类型
    /// </summary>
    public enum ShareType
    {
        Live,
        ExamRecord,
        Consultation,
        ExamImage,
        WonderfulCase,
    }
}
