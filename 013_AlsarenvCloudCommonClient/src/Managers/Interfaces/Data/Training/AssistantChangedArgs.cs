/*
 * Event data reporting that a student in a course became or stopped being an assistant, with
 * course, student and flag fixed at construction.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class AssistantChangedArgs : EventArgs
    {
        public string CourseId { get; }

        public string StudentId { get; }

        public bool IsAssistant { get; }

        public AssistantChangedArgs(string courseId, string studentId, bool isAssistant)
        {
            this.CourseId = courseId;
            this.StudentId = studentId;
            this.IsAssistant = isAssistant;
        }
    }
}
