/*
 * Describes one class record (id, name, description, ClassState, creation time and two counts) as
 * a tagged message. FindClassesInfoResult carries a list of these records.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// The ClassMessage tag registered here is the element tag that FindClassesInfoResult.Classes
    /// names, so the two must stay in step.
    /// </summary>
    [MessageClass(TeachingTagId.ClassMessage)]
    public class ClassMessage : DictionaryMessage
    {
        /// <summary>
        /// ID
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [MessageMember(TeachingTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// 班級描述
        /// </summary>
        [MessageMember(TeachingTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// 狀態
        /// </summary>
        [MessageMember(TeachingTagId.ClassState)]
        public ClassState State { get; set; }
        
        /// <summary>
        /// 創建時間
        /// </summary>
        [MessageMember(TeachingTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 班級人數
        /// </summary>
        [MessageMember(TeachingTagId.StudentsCount)]
        public int StudentsCount { get; set; }

        /// <summary>
        /// 配卷記錄數量
        /// </summary>
        [MessageMember(TeachingTagId.DistributionRecordCount)]
        public int DistributionRecordCount { get; set; }

        /// <summary>
        /// Hides any inherited static Convert and returns ConvertToMessage's result typed as
        /// ClassMessage. StudentsCount and DistributionRecordCount are 0 on an instance built with
        /// new.
        /// </summary>
        public static new ClassMessage Convert(Message message)
        {
            return ConvertToMessage<ClassMessage>(message);
        }
    }
}
