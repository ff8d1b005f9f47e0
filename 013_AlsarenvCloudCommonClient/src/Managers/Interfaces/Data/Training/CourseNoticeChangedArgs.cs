/*
 * Event data carrying a course's id and its notice text, both fixed at construction.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseNoticeChangedArgs : EventArgs
    {
        public string CourseId { get; }

        public string CourseNotice { get; }

        public CourseNoticeChangedArgs(string courseId, string courseNotice)
        {
            this.CourseId = courseId;
            this.CourseNotice = courseNotice;
        }
    }
}
