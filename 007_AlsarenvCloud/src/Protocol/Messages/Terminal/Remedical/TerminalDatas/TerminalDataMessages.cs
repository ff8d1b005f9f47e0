/*
 * Defines the pair used to attach a data item to a terminal record. AddRecordDataRequest names the
 * record by TerminalRecordId and the data kind by a VidType value, and carries an image file
 * token. It also nests a ReportPatientInfoMessage under a report-module tag rather than a terminal
 * one. AddRecordDataSuccess answers with the new TerminalDataId. AddRecordDataRequest has no
 * access modifier, so it is internal to its assembly, while the success reply is public.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Report;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminalDatas
{
    /// <summary>
    /// 增加记录数据
    /// </summary>
    [MessageClass(TerminalTagId.AddTerminalData)]
    class AddRecordDataRequest : DictionaryMessage
    {
        /// <summary>
        /// 终端记录ID
        /// </summary>
        [MessageMember(TerminalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }
        /// <summary>
        /// 数据类型
        /// </summary>
        [MessageMember(TerminalTagId.DataType)]
        public VidType DataType { get; set; }
        /// <summary>
        /// 数据内容
        /// </summary>
        [MessageMember(TerminalTagId.Application)]
        public string Application { get; set; }
        /// <summary>
        /// 患者信息
        /// </summary>
        [MessageMember(ReportTagId.PatientInfo)]
        public ReportPatientInfoMessage PatientInfo { get; set; }
        /// <summary>
        /// 图像文件ID
        /// </summary>
        [MessageMember(TerminalTagId.ImageFileToken)]
        public string ImageFileToken { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static AddRecordDataRequest Convert(Message message)
        {
            // Because the method is declared new and static, which Convert runs depends on the
            // type named at the call site, not on the runtime object.
            return ConvertToMessage<AddRecordDataRequest>(message);
        }
    }
    /// <summary>
    /// 增加记录数据成功
    /// </summary>
    [MessageClass(TerminalTagId.AddTerminalDataSuccess)]
    public class AddRecordDataSuccess : DictionaryMessage
    {
        /// <summary>
        /// 终端数据ID
        /// </summary>
        [MessageMember(TerminalTagId.TerminalDataId)]
        public string TerminalDataId { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static AddRecordDataSuccess Convert(Message message)
        {
            // The id returned here travels under TerminalTagId.TerminalDataId, the same tag that
            // DeleteRecordRequest uses for the record it deletes.
            return ConvertToMessage<AddRecordDataSuccess>(message);
        }
    }
}
