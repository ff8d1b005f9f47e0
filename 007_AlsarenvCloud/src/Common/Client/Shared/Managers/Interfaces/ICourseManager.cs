/*
 * Internal course manager contract. It raises the same speaking, assistant, channel, teacher-left
 * and sign-up events as ICourse, and adds course detail updates and a list of local courses about
 * to start. It also enters classes, lists signed-up students and sets student state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    internal interface ICourseManager : IClientManager
    {
        event EventHandler<CourseDetailUpdateArgs> CourseDetailUpdated;

        event EventHandler<IEnumerable<LocalCourse>> CourseWillStarted;

        event EventHandler<SpeakingStateChangedArgs> SpeakingStateChanged;

        event EventHandler<AllSpeakingStateChangedArgs> AllSpeakingStateChanged;

        event EventHandler<AssistantChangedArgs> AssistantChanged;

        event EventHandler<CourseChannelChangedArgs> CourseTerminalChanged;

        event EventHandler<CourseChannelChangedArgs> CourseChannelDataChanged;

        event EventHandler<string> TeacherHasLeft;

        event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;

        /// <summary>
        /// Posters are looked up by image token in three ways: an awaited download, a blocking
        /// fetch, and a local lookup; CancelDownloadPosterAsync stops pending downloads.
        /// </summary>
        Task<byte[]> GetCoursePosterAsync(string imageToken);

        Task<IEnumerable<Student>> GetSignedUpStudents(string courseId);

        Task<bool> SetStudentStateAsync(string courseId, IEnumerable<string> studentIds,
            StudentState state, bool isAllNoSpeaking);

        Task<CourseInfo> EnterClassAsync(string courseId);

        byte[] GetLocalPoster(string imageToken);

        byte[] GetCoursePoster(string imageToken);

        /// <summary>
        /// The caller passes in the server's current time rather than letting this method choose a
        /// clock.
        /// </summary>
        void CheckCourse(DateTime serverTime);

        Task CancelDownloadPosterAsync();
    }
}
