/*
 * Declares the training feature. Courses are applied for, updated, deleted, started, finished,
 * subscribed to and left by course id, and live and terminal-live states are toggled. Order forms
 * are created and their pay results refreshed. Changes such as course state, speaking, assistants,
 * sign-up and payment arrive through events. Most calls are Task-based, but course and video
 * listing, the storage URL, terminal-live toggling and browse records are synchronous.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.OrderForm;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ITraining : IFeature
    {
        event EventHandler<CourseStateChangedArgs> CourseStateChanged;

        event EventHandler<SpeakingStateChangedArgs> SpeakingStateChanged;

        event EventHandler<AllSpeakingStateChangedArgs> AllSpeakingStateChanged;

        event EventHandler<AssistantChangedArgs> AssistantChanged;

        event EventHandler<string> TeacherHasLeft;

        event EventHandler<CourseChannelChangedArgs> CourseTerminalChanged;

        event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;

        event EventHandler<CourseLiveActiveChangedArgs> CourseLiveActiveChanged;

        event EventHandler<CourseTerminalLiveActiveChangedArgs> CourseTerminalLiveActiveChanged;

        event EventHandler<OrderFormPaySuccessedArgs> OrderFormPaySuccessed;

        string GetStorageUrl();
        Task<ApplyCourseResult> ApplyCourseAsync(LocalCourse course);
        Task<ApplyCourseResult> ApplyPassedCourseAsync(LocalCourse course);
        Task<CourseResult> UpdateCourseAsync(LocalCourse course);
        Task<CourseResult> DeleteCourseAsync(string courseId);
        /// <summary>
        /// Returns IEnumerable directly rather than a Task, unlike GetCourseById.
        /// </summary>
        IEnumerable<LocalCourse> GetAppliedCourses(int pageIndex, int pageSize, string keyWord, IEnumerable<CourseFilter> filters);
        /// <summary>
        /// Returns a Task though its name has no Async suffix, like StartCourseInAdvance,
        /// LeaveClass and the order form calls.
        /// </summary>
        Task<LocalCourse> GetCourseById(string courseId);
        /// <summary>
        /// The live mode parameter is typed ChannelDescription, not LiveMode as in
        /// ChangeCourseLiveActiveAsync.
        /// </summary>
        Task<CourseStartedInfo> StartCourseAsync(string courseId, ChannelDescription courseLiveMode);
        Task<CourseResult> FinishCourseAsync(string courseId);
        Task<bool> AppointOrCancelAssistantAsync(string courseId, string assistantId, bool isAppoint);
        Task<bool> ChangeTerminalAsync(string courseId, string terminalId);
        Task<bool> LeaveClass(string courseId);
        Task<CourseResult> SubscribeCourseAsync(string courseId);
        Task<CourseResult> UnSubscribeCourseAsync(string courseId);
        Task<IEnumerable<Student>> GetCourseMembersByTeacherAsync(string courseId, int pageIndex, int pageSize, string keyWord);
        IEnumerable<LocalVideo> GetUploadVideos(int pageIndex, int pageSize, string keyWord, string categoryId);
        Task<IEnumerable<VideoCategory>> GetValuableVideoCategories();
        Task<bool> ChangeCourseLiveActiveAsync(string courseId, LiveMode liveMode, bool isActive);
        /// <summary>
        /// Unlike ChangeCourseLiveActiveAsync, this returns a bool synchronously and takes a data
        /// source type, a terminal id and an isSwitchTerminal flag.
        /// </summary>
        bool ChangeCourseTerminalLiveActive(string courseId, LiveDataSourceType dataSourceType, string terminalId, bool isActive, bool isSwitchTerminal);

        Task<bool> StartCourseInAdvance(string courseId);

        Task<OrderFormInfo> CreateOrderForm(Commodity commodity, string commodityId, string name);

        /// <summary>
        /// Returns the same OrderFormPaySuccessedArgs type that the OrderFormPaySuccessed event
        /// carries, and takes a commodity and commodity id as CreateOrderForm does.
        /// </summary>
        Task<OrderFormPaySuccessedArgs> RefreshPayResult(Commodity commodity, string commodityId);

        Task<string> GetCourseAgreementUrl();

        /// <summary>
        /// Returns void, so callers get no result to await or check.
        /// </summary>
        void CreateBrowseTrainingRecord(string id, TrainingType type);
    }
}
