/*
 * Event data listing updated detail items for one course; Items is kept as passed, so a lazy
 * sequence is evaluated each time it is enumerated.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class CourseDetailUpdateArgs : EventArgs
    {
        public string CourseId { get; }
        public IEnumerable<CourseDetailItem> Items { get; }

        public CourseDetailUpdateArgs(string courseId, IEnumerable<CourseDetailItem> items)
        {
            CourseId = courseId;
            Items = items;
        }
    }
}
