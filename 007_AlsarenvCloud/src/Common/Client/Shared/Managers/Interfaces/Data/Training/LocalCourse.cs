/*
 * Holds a course's settings and links, and moves its start time and deadline in 15-minute steps.
 * The constructor sets the defaults. ChangeStartTime and ChangeDeadline then shift those times,
 * refusing any backward move that would land at or before the current time.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class LocalCourse : LocalDbModelBase
    {
        public string Name { get; set; }

        public string Information { get; set; }

        public float Price { get; set; }

        public CourseState State { get; set; }

        public CourseState RealState { get; set; }

        public DateTime StarTime { get; set; }

        public int Duration { get; set; }

        public DateTime Deadline { get; set; }

        public ApplyState ApplyState { get; set; }

        public string TeacherId { get; set; }

        public string ChatTableId { get; set; }

        public string Poster { get; set; }

        public TeacherState TeacherState { get; set; }

        public bool HasStartInAdvance { get; set; }


        [CustomIgnore]
        public IEnumerable<string> StudentIds { get; set; }

        [CustomIgnore]
        public TeacherInfo Teacher { get; set; }

        public DateTime CreateTime { get; set; }

        [CustomIgnore]
        public ChannelInfo ScreenChannel { get; set; }

        [CustomIgnore]
        public ChannelInfo CameraChannel { get; set; }

        [CustomIgnore]
        public ChannelInfo TerminalChannel { get; set; }

        public LiveDataSourceType LiveDataSourceType { get; set; }

        public string TerminalId { get; set; }

        [CustomIgnore]
        public TerminalInfo TerminalInfo { get; set; }

        public CourseAvailability CourseAvailability { get; set; }

        public CurrencyType CurrencyType { get; set; }

        public bool IsPaid { get; set; }

        public LocalCourse()
        {
            // Example: for a course created at 15:30 on a Monday, the start is Wednesday at 08:00,
            // because the time of day is dropped before eight hours are added.
            StarTime = DateTime.Now.AddDays(2).Date.AddHours(8);
            // MaxValue is the value that ChangeDeadline's forward step checks for.
            Deadline = DateTime.MaxValue;
            CreateTime = DateTime.Now;
            Price = 0.0f;
            Duration = 120;
            StudentIds = new List<string>();
            Teacher = new TeacherInfo();
        }

        /// <summary>
        /// Forward moves always apply; backward moves apply only while the new time is still later
        /// than now.
        /// </summary>
        public void ChangeStartTime(bool isAdd)
        {
            if (isAdd)
            {
                StarTime = StarTime.AddMinutes(15);
                return;
            }

           
                // Example: at 09:00 with a start of 09:20, one step back gives 09:05 and is kept;
                // from a start of 09:10 it would give 08:55, so the start stays where it is.
                var subTime = StarTime.AddMinutes(-15);
                if (DateTime.Compare(DateTime.Now, subTime) < 0)
                {
                    StarTime = subTime;
                }
                
            
        }

        public void ChangeDeadline(bool isAdd)
        {
            if (isAdd)
            {
                // Deadline.MaxValue cannot take AddMinutes(15), so without a real deadline this
                // step does nothing.
                if (Deadline > DateTime.MaxValue.AddMinutes(-15))
                {
                    return;
                }
                var deadline = Deadline.AddMinutes(15);
                if (DateTime.Compare(StarTime, deadline) > 0)
                {
                    Deadline = deadline;
                }
                
            }
            else
            {
                // Backward steps follow the same rule as the start time: the new deadline must
                // still be later than now.
                var deadline = Deadline.AddMinutes(-15);
                if (DateTime.Compare(DateTime.Now, deadline) < 0)
                {
                    Deadline = deadline;
                }
            }
        }
    }
}
