/*
 * Records one push of data to a service: the configuration used, with its name and service URL,
 * the patient id and name parts, the push state, the response code, the pushed payload, the
 * creation and update times, and the terminal name. Three property names differ from their tags:
 * DataPushHistoryId uses Id, DataPushConfigId uses ConfigId and ConfigName uses Name. State is
 * typed as ReportPosterState and is qualified by namespace because the Infrastructures namespace
 * is not imported in this file. ResultCode and PushData are strings, so the response and the
 * payload travel as text.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 数据推送历史节点
    /// </summary>
    [MessageClass(AdminTagId.DataPushHistory)]
    class DataPushHistoryInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 数据推送历史标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string DataPushHistoryId { get; set; }

        /// <summary>
        /// 数据推送配置标识
        /// </summary>
        [MessageMember(AdminTagId.ConfigId)]
        public string DataPushConfigId { get; set; }

        /// <summary>
        /// 使用数据推送配置名称
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string ConfigName { get; set; }

        /// <summary>
        /// 服务链接
        /// </summary>
        [MessageMember(AdminTagId.ServiceUrl)]
        public string ServiceUrl { get; set; }

        ///<summary>
        /// 患者ID
        ///</summary>
        [MessageMember(AdminTagId.PatientId)]
        public string PatientId { get; set; }

        ///<summary>
        ///患者姓
        ///</summary>
        [MessageMember(AdminTagId.FirstName)]
        public string FirstName { get; set; }

        ///<summary>
        ///患者名字
        ///</summary>
        [MessageMember(AdminTagId.LastName)]
        public string LastName { get; set; }

        ///<summary>
        ///推送状态
        ///</summary>
        [MessageMember(AdminTagId.State)]
        public vCloud.Protocol.Infrastructures.ReportPosterState State { get; set; }

        ///<summary>
        ///推送响应
        ///</summary>
        [MessageMember(AdminTagId.ResultCode)]
        public string ResultCode { get; set; }

        ///<summary>
        ///推送数据
        ///</summary>
        [MessageMember(AdminTagId.PushData)]
        public string PushData { get; set; }

        ///<summary>
        ///创建时间
        ///</summary>
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        ///<summary>
        ///更新时间
        ///</summary>
        [MessageMember(AdminTagId.UpdateTime)]
        public DateTime UpdateTime { get; set; }

        ///<summary>
        ///终端名字
        ///</summary>
        [MessageMember(AdminTagId.TerminalName)]
        public string TerminalName { get; set; }

        /// <summary>
        /// Converts a received Message to a history entry through the inherited generic converter.
        /// </summary>
        public static DataPushHistoryInfoMessage Convert(Message message)
        {
            return ConvertToMessage<DataPushHistoryInfoMessage>(message);
        }
    }
}
