/*
 * Identifies each plugin page. The values are implicit, so My is 0 and WorkOrder is 28, and
 * inserting a member renumbers every member after it.
 */
namespace Alsaren.vCloud.Common.Client.Managers
{
    public enum PluginType
    {
        My,
        FrontPage,
        RemoteDiagnosis,
        System,
        Community,
        Remedical,
        ReportTemplate,
        Live,
        Training,
        Teaching,
        WorkOrderStystem,
        DiagnosisTerm,
        AfterSales,
        CoursesReplay,
        PatchManager,
        Orgnization,
        DeviceManagement,
        ExamItem,
        ExamPackage,
        PermissionManagement,
        UserManagement,
        DataStatistics,
        AIDiagnosis,
        AgentExamination,
        ShareBestCase,
        ApplicationFeedback,
        /// <summary>
        /// Unknown is not the last member: MobileCommunity (27) and WorkOrder (28) follow it.
        /// </summary>
        Unknown,
        MobileCommunity,
        WorkOrder,
        // The Mobile app's names for the account plugin's page (MyPlugin is built as My).
        QrCodePage = My,
        MyAlsaren = My,
    }
}
