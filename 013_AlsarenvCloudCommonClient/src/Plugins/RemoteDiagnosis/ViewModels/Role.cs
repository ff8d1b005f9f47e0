namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    /// <summary>
    /// Remote diagnosis role. Doctor is zero, so an unset role reads as Doctor.
    /// </summary>
    public enum Role
    {
        Doctor,   //医生从技师或者律师接受
        Expert,    //除了知道 拥有接受医生发来的请求诊断的能力
        Admin,  //后台检查医生诊断情况 科室概览 等
        ReportEditor, //报告编辑师
    }
}
