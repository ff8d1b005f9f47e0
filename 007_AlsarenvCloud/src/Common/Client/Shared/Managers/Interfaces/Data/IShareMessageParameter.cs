/*
 * Share message data: text, plus a ShareType of Live or ExamRecord.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public interface IShareMessageParameter
    {
        string TextMessage { get; }
        ShareType ShareType { get; }
    }
}
