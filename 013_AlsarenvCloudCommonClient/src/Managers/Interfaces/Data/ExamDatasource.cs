namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// Where an exam record comes from: the user own, shared with the user, another source, local, remote or real-time video.
    /// </summary>
    public enum ExamDatasource
    {
        Mine,
        Shared,
        OtherDatasource,
        LocalExam,
        Remote,
        RealTimeVideo,
    }
}
