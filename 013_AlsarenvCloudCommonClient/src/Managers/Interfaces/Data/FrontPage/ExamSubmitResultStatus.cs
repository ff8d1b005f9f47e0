namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage
{
    /// <summary>
    /// Outcome of handing in an exam.
    /// </summary>
    public enum ExamSubmitResultStatus
    {
        Success,
        Failed,
        ExceedMaxNum,
        Network,
    }
}
