/*
 * Identifies one field of a course's details: course data, teacher profile, poster, live channel
 * flags and terminal source. Values are implicit, so inserting a member renumbers every member
 * after it.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public enum CourseDetailItemType
    {
        Name,
        Information,
        Price,
        State,
        StarTime,
        Duration,
        Deadline,
        ApplyState,
        TeacherId,
        TeacherName,
        NickName,
        SecondName,
        SmallAvatar,
        Introduction,
        Poster,
        ScreenChannelActive,
        CameraChannelActive,
        TerminalChannelActive,
        TeacherState,
        TeminalLiveDataSourceType,
        TerminalId
    }
}
