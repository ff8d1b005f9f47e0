using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Older names of manager calls that the taken 007S view models still use (the managers
    /// themselves keep 013's names).
    /// </summary>
    public static class ManagerCompatibilityExtensions
    {
        /// <summary>RefreshAppointmentsAsync under its older name.</summary>
        public static Task RefreshAppointments(this IRemoteDiagnosisManager manager) => manager.RefreshAppointmentsAsync();

        /// <summary>LoadMoreAppointmentsAsync under its older name.</summary>
        public static Task LoadMoreAppointments(this IRemoteDiagnosisManager manager, int startIndex) => manager.LoadMoreAppointmentsAsync(startIndex);

        /// <summary>Applies for a new course; the training manager does it.</summary>
        public static Task<CourseResult> ApplyCourseAsync(this ITeachingManager manager, LocalCourse course) =>
            AppManager.Instance.GetManager<ITrainingManager>().ApplyCourseAsync(course);

        /// <summary>Updates a course through the training manager.</summary>
        public static Task<CourseResult> UpdateCourseAsync(this ITeachingManager manager, LocalCourse course) =>
            AppManager.Instance.GetManager<ITrainingManager>().UpdateCourseAsync(course);
    }
}
