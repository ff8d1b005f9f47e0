using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminialReords
{
    /// <summary>
    /// 增加记录
    /// </summary>
    [MessageClass(TerminalTagId.AddRecord)]
    public class AddRecordRequest : ClientRequestMessage
    {
        /// <summary>
        /// 客户端ID
        /// </summary>
        [MessageMember(TerminalTagId.TerminalId)]
        public string TerminalId { get; set; }
        /// <summary>
        /// 患者ID
        /// </summary>
        [MessageMember(TerminalTagId.PatientId)]
        public string PatientId { get; set; }
        /// <summary>
        /// 患者名
        /// </summary>
        [MessageMember(TerminalTagId.FirstName)]
        public string FirstName { get; set; }
        /// <summary>
        /// 患者姓
        /// </summary>
        [MessageMember(TerminalTagId.LastName)]
        public string LastName { get; set; }
        /// <summary>
        /// 检查号
        /// </summary>
        [MessageMember(TerminalTagId.ExamId)]
        public string ExamId { get; set; }
        /// <summary>
        /// 委托单号
        /// </summary>
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string WorkOrderId { get; set; }
        /// <summary>
        /// 患者出生日期
        /// </summary>
        [MessageMember(TerminalTagId.Birthday)]
        public DateTime? Birthday { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        [MessageMember(TerminalTagId.GenderType)]
        public GenderType Gender { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static AddRecordRequest Convert(Message message)
        {
            // The record request mixes tag sets: WorkOrderId is keyed by WorkOrderTagId and every
            // other member by TerminalTagId. Birthday is nullable so it can be left unset, while
            // Gender always has a value.
            return ConvertToMessage<AddRecordRequest>(message);
        }
    }
    /// <summary>
    /// 记录信息
    /// </summary>
    [MessageClass(TerminalTagId.RecordInfo)]
    public class RecordInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 患者ID
        /// </summary>
        [MessageMember(TerminalTagId.PatientId)]
        public string PatientId { get; set; }
        /// <summary>
        /// 患者名
        /// </summary>
        [MessageMember(TerminalTagId.FirstName)]
        public string FirstName { get; set; }
        /// <summary>
        /// 患者姓
        /// </summary>
        [MessageMember(TerminalTagId.LastName)]
        public string LastName { get; set; }
        /// <summary>
        /// 检查号
        /// </summary>
        [MessageMember(TerminalTagId.ExamId)]
        public string ExamId { get; set; }
        /// <summary>
        /// 委托单号
        /// </summary>
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string WorkOrderId { get; set; }
        /// <summary>
        /// 患者出生日期
        /// </summary>
        [MessageMember(TerminalTagId.Birthday)]
        public DateTime? Birthday { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(TerminalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        [MessageMember(TerminalTagId.GenderType)]
        public GenderType Gender { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static RecordInfoMessage Convert(Message message)
        {
            // RecordInfoMessage repeats the patient members of AddRecordRequest under the same
            // tags and adds CreateTime. It has no TerminalId.
            return ConvertToMessage<RecordInfoMessage>(message);
        }
    }

    /// <summary>
    /// 增加检查记录成功
    /// </summary>
    [MessageClass(TerminalTagId.AddRecordSuccess)]
    internal class AddRecordSuccess : DictionaryMessage
    {
        /// <summary>
        /// 终端记录ID
        /// </summary>
        [MessageMember(TerminalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(TerminalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 存储地址
        /// </summary>
        [MessageMember(TerminalTagId.StoragerInfo)]
        public StoragerInfoMessage StorageServer { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static AddRecordSuccess Convert(Message message)
        {
            // AddRecordSuccess returns the new record id and its creation time, plus a nested
            // StoragerInfoMessage that gives the storage server address and port.
            return ConvertToMessage<AddRecordSuccess>(message);
        }
    }


    //删除记录
    /// <summary>
    /// 删除检查记录
    /// </summary>
    [MessageClass(TerminalTagId.DeleteRecord)]
    public class DeleteRecordRequest : ClientRequestMessage
    {
        /// <summary>
        /// 终端记录ID
        /// </summary>
        [MessageMember(TerminalTagId.TerminalDataId)]
        public string TerminalDataId { get; set; }
        /// <summary>
        /// 是否完成
        /// </summary>
        [MessageMember(TerminalTagId.IsFinished)]
        public bool IsFinished { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static DeleteRecordRequest Convert(Message message)
        {
            // The id is keyed by TerminalTagId.TerminalDataId, the same tag AddRecordDataSuccess
            // uses for its returned id, not TerminalRecordId.
            return ConvertToMessage<DeleteRecordRequest>(message);
        }
    }
    /// <summary>
    /// 检查记录
    /// </summary>
    [MessageClass(RemedicalTagId.GetExamRecord)]
    internal class GetExamRecordRequest : DictionaryMessage
    {

        /// <summary>
        /// The property is named ExamRecordId but is keyed by RemedicalTagId.TerminalRecordId. The
        /// tag, not the name, decides the field on the wire.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string ExamRecordId { get; set; }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static GetExamRecordRequest Convert(Message message)
        {
            // Although it is a request, this type derives from DictionaryMessage, not
            // ClientRequestMessage.
            return ConvertToMessage<GetExamRecordRequest>(message);
        }
    }



    /// <summary>
    /// 查询检查记录2.6版本
    /// </summary>
    [MessageClass(RemedicalTagId.GetExamRecord1)]
    class GetExamRecord1Request : DictionaryMessage
    {
        /// <summary>
        /// Same tag and member as GetExamRecordRequest. Only the class tag
        /// RemedicalTagId.GetExamRecord1 tells the two apart.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string ExamRecordId { get; set; }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static GetExamRecord1Request Convert(Message message)
        {
            // Converts a message into the GetExamRecord1 request; like GetExamRecordRequest, it
            // derives from DictionaryMessage.
            return ConvertToMessage<GetExamRecord1Request>(message);
        }
    }
    /// <summary>
    /// 查询检查记录
    /// </summary>
    [MessageClass(TerminalTagId.GetTerminalRecord)]
    class GetRecordRequest : ClientRequestMessage
    {
        /// <summary>
        /// 终端记录ID
        /// </summary>
        [MessageMember(TerminalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static GetRecordRequest Convert(Message message)
        {
            // Unlike the two Remedical exam-record requests, this request derives from
            // ClientRequestMessage and keys the id with TerminalTagId.
            return ConvertToMessage<GetRecordRequest>(message);
        }
    }
    /// <summary>
    /// 获取数据库中检查记录和检查数据
    /// </summary>
    [MessageClass(RemedicalTagId.GetExamRecordResult)]
    class GetExamRecordResult : DictionaryMessage
    {
        /// <summary>
        /// 检查记录ID
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string Id { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 终端
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDescription)]
        public string TerminalDesc { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        [MessageMember(RemedicalTagId.OrganizationDescription)]
        public string OrganizationDesc { get; set; }
        /// <summary>
        /// 患者ID
        /// </summary>
        [MessageMember(RemedicalTagId.PatientId)]
        public string PatientId { get; set; }
        /// <summary>
        /// 患者名
        /// </summary>
        [MessageMember(RemedicalTagId.FirstName)]
        public string PatientFirstName { get; set; }
        /// <summary>
        /// 患者姓
        /// </summary>
        [MessageMember(RemedicalTagId.LastName)]
        public string PatientLastName { get; set; }
        /// <summary>
        /// 检查号
        /// </summary>
        [MessageMember(RemedicalTagId.ExamId)]
        public string ExamId { get; set; }
        /// <summary>
        /// 受理号
        /// </summary>
        [MessageMember(RemedicalTagId.AccessionNumber)]
        public string AccessionNumber { get; set; }
        
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static GetExamRecordResult Convert(Message message)
        {
            // GetExamRecordResult and GetExamRecord1Result declare the same class tag,
            // RemedicalTagId.GetExamRecordResult, so the tag alone does not pick the type. The
            // caller chooses one by calling its Convert.
            return ConvertToMessage<GetExamRecordResult>(message);
        }
    }



    /// <summary>
    /// 获取数据库中检查记录和检查数据2.6
    /// </summary>
    [MessageClass(RemedicalTagId.GetExamRecordResult)]
    class GetExamRecord1Result : DictionaryMessage
    {
        /// <summary>
        /// 检查记录ID
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string Id { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 终端
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDescription)]
        public string TerminalDesc { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        [MessageMember(RemedicalTagId.OrganizationDescription)]
        public string OrganizationDesc { get; set; }
        /// <summary>
        /// 患者ID
        /// </summary>
        [MessageMember(RemedicalTagId.PatientId)]
        public string PatientId { get; set; }
        /// <summary>
        /// 患者名
        /// </summary>
        [MessageMember(RemedicalTagId.FirstName)]
        public string PatientFirstName { get; set; }
        /// <summary>
        /// 患者姓
        /// </summary>
        [MessageMember(RemedicalTagId.LastName)]
        public string PatientLastName { get; set; }
        /// <summary>
        /// 检查号
        /// </summary>
        [MessageMember(RemedicalTagId.ExamId)]
        public string ExamId { get; set; }
        /// <summary>
        /// 受理号
        /// </summary>
        [MessageMember(RemedicalTagId.AccessionNumber)]
        public string AccessionNumber { get; set; }
        /// <summary>
        /// 是否有颈动脉3D分析数据
        /// </summary>
        [MessageMember(RemedicalTagId.HasCarotid3D)]
        public bool Has3DData { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static GetExamRecord1Result Convert(Message message)
        {
            // The members match GetExamRecordResult, with one more: Has3DData, read from
            // RemedicalTagId.HasCarotid3D.
            return ConvertToMessage<GetExamRecord1Result>(message);
        }
    }

    /// <summary>
    /// 获取记录成功
    /// </summary>
    [MessageClass(TerminalTagId.GetTerminalRecordSuccess)]
    internal class GetRecordSuccess : DictionaryMessage
    {
        /// <summary>
        /// 终端记录ID
        /// </summary>
        [MessageMember(TerminalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public new static GetRecordSuccess Convert(Message message)
        {
            // Returns only the terminal record id, keyed by TerminalTagId.TerminalRecordId.
            return ConvertToMessage<GetRecordSuccess>(message);
        }
    }

}
