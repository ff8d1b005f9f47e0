/*
 * Submits a student's answers for one answer sheet. It carries the sheet Id, the image id and
 * token from the screenshot upload, a list of SubjectAnswerMessage entries and an IsSubmitted
 * flag.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// Id here is the answer sheet's id, sent under the generic Id tag rather than the
    /// AnswerSheetId tag.
    /// </summary>
    [MessageClass(TeachingTagId.HandAnswerRequest)]
    public class HandAnswerRequest : ClientRequestMessage
    {
        /// <summary>
        /// 答题卡Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 交卷终端上传截屏返回的ImageId
        /// </summary>
        [MessageMember(TeachingTagId.ImageId)]
        public string ImageId { get; set; }

        /// <summary>
        /// 交卷终端上传完截屏文件返回的Token
        /// </summary>
        [MessageMember(TeachingTagId.ImageToken)]
        public string ImageToken { get; set; }

        /// <summary>
        /// 題目答題情況信息
        /// </summary>
        [MessageListMember(TeachingTagId.Answers, TeachingTagId.SubjectAnswerMessage)]
        public List<SubjectAnswerMessage> Answers { get; set; }

        /// <summary>
        /// 是否已经提交
        /// </summary>
        [MessageMember(TeachingTagId.IsSubmitted)]
        public bool IsSubmitted { get; set; }

        /// <summary>
        /// Hides any inherited static Convert. On an instance built with new, Answers is null
        /// rather than an empty list.
        /// </summary>
        public static new HandAnswerRequest Convert(Message message)
        {
            return ConvertToMessage<HandAnswerRequest>(message);
        }
    }
}
