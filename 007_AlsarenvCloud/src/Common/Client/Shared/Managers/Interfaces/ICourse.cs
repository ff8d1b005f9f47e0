/*
 * Course feature contract. It raises events for course state, single-student and all-student
 * speaking state, assistant changes, a teacher leaving, channel terminal and channel data changes,
 * and sign-up state. It offers async calls to set students' speaking state, read course channels
 * and signed-up students, and enter a class, plus a getter for the storage URL. EnterClassAsync
 * here yields EnterClassInfo, while the manager's method of the same name yields CourseInfo.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ICourse : IFeature
    {
        event EventHandler<CourseStateChangedArgs> CourseStateChanged;

        event EventHandler<SpeakingStateChangedArgs> SpeakingStateChanged;

        event EventHandler<AllSpeakingStateChangedArgs> AllSpeakingStateChanged;

        event EventHandler<AssistantChangedArgs> AssistantChanged;

        event EventHandler<string> TeacherHasLeft;

        event EventHandler<CourseChannelChangedArgs> CourseTerminalChanged;

        event EventHandler<CourseChannelChangedArgs> CourseChannelDataChanged;

        event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;

        Task<bool> SetStudentSpeakingStateAsync(string courseId, IEnumerable<string> studentIds,
            StudentState state, bool isAllNoSpeaking);

        Task<CourseChannelData> GetCourseChannelsAsync(string courseId);

        Task<IEnumerable<Student>> GetSignedUpStudents(string courseId);

        string GetStorageUrl();

        Task<EnterClassInfo> EnterClassAsync(string courseId);
    }
}
