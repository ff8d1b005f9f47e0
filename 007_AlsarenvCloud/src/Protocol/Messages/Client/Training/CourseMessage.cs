using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// One course entry, as returned in course lists.
	/// </summary>
	[MessageClass(TrainingTagId.CourseMessage)]
	class CourseMessage : DictionaryMessage
	{
		/// <summary>
		/// 课程Id
		/// </summary>
		[MessageMember(TrainingTagId.Id)]
		public string Id { set; get; }

		/// <summary>
		/// 课程名称
		/// </summary>
		[MessageMember(TrainingTagId.Name)]
		public string Name { set; get; }

		/// <summary>
		/// 课程介绍
		/// </summary>
		[MessageMember(TrainingTagId.Information)]
		public string Information { set; get; }

		/// <summary>
		/// 课程价格
		/// </summary>
		[MessageMember(TrainingTagId.Price)]
		public float Price { set; get; }

		/// <summary>
		/// 课程状态
		/// </summary>
		[MessageMember(TrainingTagId.State)]
		public CourseState State { set; get; }

		/// <summary>
		/// 课程开始时间
		/// </summary>
		[MessageMember(TrainingTagId.StarTime)]
		public DateTime StarTime { set; get; }

		/// <summary>
		/// 课程持续时长(以分钟为单位)
		/// </summary>
		[MessageMember(TrainingTagId.Duration)]
		public int Duration { set; get; }

		/// <summary>
		/// 报名截止时间
		/// </summary>
		[MessageMember(TrainingTagId.Deadline)]
		public DateTime Deadline { set; get; }

		/// <summary>
		/// 报名状态(是否已报名)
		/// </summary>
		[MessageMember(TrainingTagId.ApplyState)]
		public ApplyState ApplyState { set; get; }


		/// <summary>
		/// 教师信息
		/// </summary>
		[MessageMember(TrainingTagId.TeacherMessage)]
		public TeacherMessage TeacherMessage { set; get; }

		/// <summary>
		/// 进入课程的会话Id
		/// </summary>
		[MessageMember(TrainingTagId.ConversationId)]
		public string ConversationId { set; get; }

		/// <summary>
		/// 课程的海报
		/// </summary>
		[MessageMember(TrainingTagId.Poster)]
		public string Poster { set; get; }

		/// <summary>
		/// 学员Id列表
		/// </summary>
		[MessageListMember(TrainingTagId.StudentIds, TrainingTagId.StudentId)]
		public IEnumerable<string> StudentIds { set; get; }

		/// <summary>
		/// 课程创建时间
		/// </summary>
		[MessageMember(TrainingTagId.CreateTime)]
		public DateTime CreateTime { set; get; }

		/// <summary>
		/// 课程通道数据
		/// </summary>
		[MessageListMember(TrainingTagId.Channels, TrainingTagId.ChannelMessage)]
		public IEnumerable<ChannelMessage> ChannelDatas { set; get; }

		/// <summary>
		/// 教师课程状态
		/// </summary>
		[MessageMember(TrainingTagId.TeacherState)]
		public TeacherState TeacherState { get; set; }

		/// <summary>
		/// 是否为提前开课
		/// </summary>
		[MessageMember(TrainingTagId.StartInAdvance)]
		public bool StartInAdvance { get; set; }

		/// <summary>
		/// Together with TerminalId, tells which source the course is streaming live from.
		/// </summary>
		[MessageMember(TrainingTagId.LiveDataSourceType)]
		public LiveDataSourceType LiveDataSourceType { set; get; }
		/// <summary>
		/// 教师平板资料
		/// </summary>
		[MessageMember(TrainingTagId.TerminalId)]
		public string TerminalId { set; get; }

		// Members the newer client reads.
		[MessageMember(TrainingTagId.CourseAvailability)]
		public CourseAvailability CourseAvailability { get; set; }

		/// <summary>
		/// The DateTime fields carry whatever the transfer layer decodes; their time zone is not
		/// set here.
		/// </summary>
		public static CourseMessage Convert(Message message)
		{
			return ConvertToMessage<CourseMessage>(message);
		}
	}
}
