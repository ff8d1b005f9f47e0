/*
 * Event data announcing updated details for one course as a sequence of typed CourseDetailItem
 * entries; both values are set at construction.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseDetailUpdateArgs : EventArgs
    {
        public string CourseId { get; }

        public IEnumerable<CourseDetailItem> Items { get; }

        public CourseDetailUpdateArgs(string courseId, IEnumerable<CourseDetailItem> items)
        {
            this.CourseId = courseId;
            this.Items = items;
        }
    }
}
