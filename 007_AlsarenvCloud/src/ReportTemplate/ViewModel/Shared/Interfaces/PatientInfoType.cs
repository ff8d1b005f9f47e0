namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces
{
    /// <summary>
    /// Members have no explicit numbers, so each takes its declaration position starting at 0.
    /// Inserting or reordering members shifts the numeric value of every member after it.
    /// </summary>
    public enum PatientInfoType
    {
        PatientId, // 病历号
        PatientName, // 病人姓名=被检对象
        PatientAge, // 病人年龄
        PatientBirthday, // 出生日期
        PatientGender, // 病人性别=>性別
        PatientPhoneNumber, // 病人电话号码
        PatientExamDate, // 检查日期
        PatientLMP, // LMP
        PatientGA, // GA
        PatientEDD, // EDD
        PatientPerfPhysician, // 执行医师
        PatientInspectionItems, // 检查项目
        PatientInspectionSite, // 检查部位
        PatientExaminationWay, // 检查途径=检查方式
        PatientCheckNumber, // 检验编号
        PatientApplicationDepartment, // 送检科室
        PatientDeviceNumber, // 设备编号
        PatientOutpatientNumber, // 门诊号
        PatientUltrasonicNumber, // 超声号
        /// <summary>
        /// Kept as a separate member from PatientPerfPhysician, with its own numeric value.
        /// </summary>
        PerformingPhysician, // 执行医生=操作者
        ReferringPhysician, // 转介医师=转诊医师
        InspectionPhysician, // 检查医师
        Owner,
        Species,
        Breed,
        Operator,
    }
}
