/*
 * Holds a course as a local database record, covering its schedule, pricing and payment, states,
 * teacher, roles, chat table, notice and live source settings. Properties marked CustomIgnore are
 * the id lists and the nested objects (Teacher, ScreenChannel, TerminalInfo), while all other
 * properties are plain values, strings and enums. The constructor gives the DateTime range,
 * duration, creation time, lists and teacher a starting value, so a new course has no null
 * collections.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class LocalCourse : LocalDbModelBase
    {
        /// <summary>
        /// 名稱
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 資訊
        /// </summary>
        public string Information { get; set; }

        /// <summary>
        /// 價格
        /// </summary>
        public float Price { get; set; }

        /// <summary>
        /// 狀態
        /// </summary>
        public CourseState State { get; set; }

        /// <summary>
        /// 真實狀態
        /// </summary>
        public CourseState RealState { get; set; }

        /// <summary>
        /// 開課時間
        /// </summary>
        public DateTime StarTime { get; set; }

        /// <summary>
        /// 可提前開課時間（分鐘）
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// 截止時間
        /// </summary>
        public DateTime Deadline { get; set; }

        /// <summary>
        /// 該課程被報名的狀態
        /// </summary>
        public ApplyState ApplyState { get; set; }

        /// <summary>
        /// 該課程的老師代號
        /// </summary>
        public string TeacherId { get; set; }

        /// <summary>
        /// Chat table id stored as a plain value; CourseInfo and ApplyCourseResult carry the chat
        /// table next to the course.
        /// </summary>
        public string ChatTableId { get; set; }

        /// <summary>
        /// 課程封面
        /// </summary>
        public string Poster { get; set; }

        /// <summary>
        /// 老師是否已入場
        /// </summary>
        public TeacherState TeacherState { get; set; }

        /// <summary>
        /// 是否已經是提前開課過的
        /// </summary>
        public bool HasStartInAdvance { get; set; }

        /// <summary>
        /// 該課程的學生代號列表
        /// </summary>
        [CustomIgnore]
        public IEnumerable<string> StudentIds { get; set; }

        /// <summary>
        /// The full teacher object, kept apart from the plain TeacherId value and marked
        /// CustomIgnore like the other nested objects.
        /// </summary>
        [CustomIgnore]
        public TeacherInfo Teacher { get; set; }

        /// <summary>
        /// Stamped by the constructor with local time from DateTime.Now, not UTC.
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Only the screen channel is kept on the course; ApplyCourseResult also carries camera and
        /// terminal channels.
        /// </summary>
        [CustomIgnore]
        public ChannelInfo ScreenChannel { get; set; }

        public LiveDataSourceType LiveDataSourceType { get; set; }

        /// <summary>
        /// The terminal id is a plain stored value, while the matching TerminalInfo object below is
        /// marked CustomIgnore.
        /// </summary>
        public string TerminalId { get; set; }

        /// <summary>
        /// 直播終端機
        /// </summary>
        [CustomIgnore]
        public TerminalInfo TerminalInfo { get; set; }

        /// <summary>
        /// 課程是否可看的狀態
        /// </summary>
        public CourseAvailability CourseAvailability { get; set; }

        /// <summary>
        /// 幣別
        /// </summary>
        public Protocol.Infrastructures.OrderForms.CurrencyType CurrencyType { get; set; }

        /// <summary>
        /// 是否已經付費
        /// </summary>
        public bool IsPaid { get; set; }

        /// <summary>
        /// 對應到端部的終端機附碼
        /// </summary>
        public string CredentialCode { get; set; }

        /// <summary>
        /// 角色
        /// </summary>
        public CourseRole MyCourseRole { get; set; }

        /// <summary>
        /// 課程通知
        /// </summary>
        public string CourseNotice { get; set; }

        /// <summary>
        /// 助教列表
        /// </summary>
        [CustomIgnore]
        public IEnumerable<string> AssistantIds { get; set; }

        /// <summary>
        /// 觀眾列表
        /// </summary>
        [CustomIgnore]
        public IEnumerable<string> GuestIds { get; set; }

        /// <summary>
        /// 與會者列表
        /// </summary>
        [CustomIgnore]
        public IEnumerable<string> ParticipantIds { get; set; }

        public LocalCourse()
        {
            // StarTime and Deadline start at the two ends of the DateTime range until real times
            // are set.
            StarTime = DateTime.MinValue;
            Deadline = DateTime.MaxValue;
            // Local time, so values made on machines in different time zones differ for the same
            // moment.
            CreateTime = DateTime.Now;
            Price = 0;
            // 120 minutes, the unit given in the Duration summary.
            Duration = 120;
            // Every id list and Teacher start as empty objects, so readers need no null checks
            // unless a setter later assigns null.
            StudentIds = new List<string>();
            AssistantIds = new List<string>();
            GuestIds = new List<string>();
            ParticipantIds = new List<string>();
            Teacher = new TeacherInfo();
        }
    }
}
