namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// 检查记录消息
    /// </summary>
    internal interface IExamRecordMessageViewModel
    {
        /// <summary>
        /// 检查记录编号
        /// </summary>
        string ExamRecordId { get; }

        /// <summary>
        /// 病人名字
        /// </summary>
        string PatientName { get; }

        /// <summary>
        /// 机构名称
        /// </summary>
        string OrganizationName { get; }

        /// <summary>
        /// 终端名称
        /// </summary>
        string TerminalName { get; }
    }
}
