/*
 * Event data reporting that a student in a course became or stopped being an assistant, with all
 * three values fixed at construction.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class AssistantChangedArgs : EventArgs
    {
        public string CourseId { get; }

        public string StudentId { get; }

        public bool IsAssistant { get; }

        public AssistantChangedArgs(string courseId, string studentId, bool isAssistant)
        {
            CourseId = courseId;
            StudentId = studentId;
            IsAssistant = isAssistant;
        }
    }
}
