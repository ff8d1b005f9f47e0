/*
 * Event data naming a course and the state it has just moved to, both passed to the constructor
 * and read-only afterwards.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    /// <summary>
    /// 课状态发生改变后参数
    /// </summary>
    public class CourseStateChangedArgs : EventArgs
    {
        /// <summary>
        /// 课堂ID
        /// </summary>
        public string CourseId { get; }
        /// <summary>
        /// 最新的状态
        /// </summary>
        public CourseState CourseState { get; }

        public CourseStateChangedArgs(string courseId, CourseState courseState)
        {
            CourseId = courseId;
            CourseState = courseState;
        }
    }
}
