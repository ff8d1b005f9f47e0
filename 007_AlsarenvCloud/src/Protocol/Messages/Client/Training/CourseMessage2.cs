/*
 * Holds the full record of one course: identity, text, price and currency, state values, timing,
 * teacher, conversation, students, channels and availability. Each property is bound to its own
 * TrainingTagId tag, and the class tag is also how other messages embed the whole record:
 * FindCourseByIdResult keys its Course by TrainingTagId.CourseMessage2, and GetCoursesSuccess2
 * uses that tag for each element of its Courses list. Convert maps a received Message onto this
 * type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.CourseMessage2)]
    internal class CourseMessage2 : DictionaryMessage
    {
        [MessageMember(TrainingTagId.Id)]
        public string Id { get; set; }
        [MessageMember(TrainingTagId.Name)]
        public string Name { get; set; }
        [MessageMember(TrainingTagId.Information)]
        public string Information { get; set; }
        /// <summary>
        /// A float, so decimal prices such as 0.1 are held only approximately.
        /// </summary>
        [MessageMember(TrainingTagId.Price)]
        public float Price { get; set; }
        [MessageMember(TrainingTagId.State)]
        public CourseState State { get; set; }
        /// <summary>
        /// Property and tag both keep the StarTime spelling; renaming the property alone leaves the
        /// tag as it is.
        /// </summary>
        [MessageMember(TrainingTagId.StarTime)]
        public DateTime StarTime { get; set; }
        /// <summary>
        /// A plain int with no unit given in this type; it is 0 when unset.
        /// </summary>
        [MessageMember(TrainingTagId.Duration)]
        public int Duration { get; set; }
        [MessageMember(TrainingTagId.Deadline)]
        public DateTime Deadline { get; set; }
        [MessageMember(TrainingTagId.ApplyState)]
        public ApplyState ApplyState { get; set; }
        [MessageMember(TrainingTagId.TeacherMessage)]
        public TeacherMessage TeacherMessage { get; set; }
        [MessageMember(TrainingTagId.ConversationId)]
        public string ConversationId { get; set; }
        [MessageMember(TrainingTagId.Poster)]
        public string Poster { get; set; }
        /// <summary>
        /// Ids only, not nested student messages; the list is keyed by StudentIds and each element
        /// by StudentId.
        /// </summary>
        [MessageListMember(TrainingTagId.StudentIds, TrainingTagId.StudentId)]
        public IEnumerable<string> StudentIds { get; set; }
        [MessageMember(TrainingTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        [MessageListMember(TrainingTagId.Channels, TrainingTagId.ChannelMessage)]
        public IEnumerable<ChannelMessage> ChannelDatas { get; set; }
        [MessageMember(TrainingTagId.TeacherState)]
        public TeacherState TeacherState { get; set; }
        [MessageMember(TrainingTagId.StartInAdvance)]
        public bool StartInAdvance { get; set; }
        [MessageMember(TrainingTagId.LiveDataSourceType)]
        public LiveDataSourceType LiveDataSourceType { get; set; }
        [MessageMember(TrainingTagId.TerminalId)]
        public string TerminalId { get; set; }
        [MessageMember(TrainingTagId.CourseAvailability)]
        public CourseAvailability CourseAvailability { get; set; }
        [MessageMember(TrainingTagId.CurrencyType)]
        public CurrencyType CurrencyType { get; set; }
        [MessageMember(TrainingTagId.IsPaid)]
        public bool IsPaid { get; set; }

        public static CourseMessage2 Convert(Message message)
        {
            return ConvertToMessage<CourseMessage2>(message);
        }
    }
}
