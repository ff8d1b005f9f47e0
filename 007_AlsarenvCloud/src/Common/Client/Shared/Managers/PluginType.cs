/*
 * Plugin kinds with explicit values 0 to 21. Each Description repeats the member name, except at
 * WorkOrderStystem. An IClientPlugin reports one of these as its Type, so the fixed numbers tie
 * stored or exchanged values to these members.
 */
using System.ComponentModel;

namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    /// <summary>
    /// 插件类型
    /// </summary>
    public enum PluginType
    {
        /// <summary>
        /// Zero, so an unset PluginType reads as My.
        /// </summary>
        [Description("My")]
        My = 0,

        [Description("RemoteDiagnosis")]
        RemoteDiagnosis = 1,

        [Description("System")]
        System = 2,

        [Description("Community")]
        Community = 3,

        [Description("Remedical")]
        Remedical = 4,

        [Description("ReportTemplate")]
        ReportTemplate = 5,

        [Description("Live")]
        Live = 6,

        [Description("Training")]
        Training = 7,

        [Description("Teaching")]
        Teaching = 8,

        /// <summary>
        /// Its Description differs from the member name, so lookups by name and lookups by
        /// description see different strings.
        /// </summary>
        [Description("WorkOrderSystem")]
        WorkOrderStystem = 9,
        
        [Description("DiagnosisTerm")]
        DiagnosisTerm = 10,

        [Description("AfterSales")]
        AfterSales = 11,

        [Description("CoursesReplay")]
        CoursesReplay = 12,

        [Description("PatchManager")]
        PatchManager = 13,

        [Description("Orgnization")]
        Orgnization = 14,

        [Description("DeviceManagement")]
        DeviceManagement = 15,

        [Description("ExamItem")]
        ExamItem = 16,

        [Description("ExamPackage")]
        ExamPackage = 17,

        [Description("PermissionManagement")]
        PermissionManagement = 18,

        [Description("UserManagement")]
        UserManagement = 19,

        [Description("DataStatistics")]
        DataStatistics = 20,

        /// <summary>
        /// AI诊断
        /// </summary>
        [Description("AIDiagnosis")]
        AIDiagnosis = 21,
    }
}
