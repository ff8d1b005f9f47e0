namespace Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces
{
    /// <summary>
    /// 病人系统信息Txt,与界面AppendInfoPatientInfoViewModel.PatientInfo结构匹配对应
    /// </summary>
    public enum PatientInfoType
    {
        PatientId,                              // [GB0x0008, 0x5000]  //病人ID
        PatientName,                            // [GB0x0008, 0x4000]用戶姓名
        PatientAge,                             // [GB0x0008,0x1000] 备注[Age用于报告 AgeDetail用于打印]
        PatientBirthday,                        // [GB0x0008, 0x0032]病人生日
        PatientGender,                          // [DE0x0010, 0x0040] //病人性别
        PatientPhoneNumber,                     // [Tag:GB32781, 4096]病人电话
        PatientExamDate,                        // [GB0x0008, 0x2020] //体检日期
        PatientLMP,                             // [GB0x0008, 0x1030] 检查日期[LMP]
        PatientGA,                              // [GB0x0008, 0x2010] 类型[Type]
        PatientEDD,                             // [GB0x0008, 0x2030]预产期[EDD]
        PatientPerfPhysician,                   // [GB0x0000]  执行医生
        PatientInspectionItems,                 // [DS0x0008, 0x1030] 描述[desc]
        PatientInspectionSite,                  // [Tag:GB32781]部位[BodySite]
        PatientExaminationWay,                  // [SQ  0x0028, 0x1130] 体检方式[BodyPart]
        PatientCheckNumber,                     // [GB0x0008, 0x0050] //检查号
        PatientApplicationDepartment,           // [GB0x0008, 0x0090]申请科室[Dept]
        PatientDeviceNumber,                    // [LO0x0008, 0x1010] [StationId]
        PatientOutpatientNumber,                // [IS0x0020, 0x0011]   住院号[SeriesNo]
        PatientUltrasonicNumber,                // [IS0x0008, 0x1160] 超声号[RefID]
        PerformingPhysician,                    // [GB  0x0008, 0x1050]执行医生 //从这里执行医生
        ReferringPhysician,                     // [GB0x0008, 0x0090] 推荐医生[ReferPhyName]
        InspectionPhysician,                    // [GB0x0008, 0x1060]诊断员[PhyName]
        /// <summary>
        /// Owner through ScanPhysician are the veterinary fields, all read from tag (0008,9280) as
        /// the inline notes say.
        /// </summary>
        Owner,                                  // [LO0x0008, 0x92800716] 主人  //一下是兽医扩展信息需要从tag(8，9280)中获取相应信息
        Species,                                // [LO0x0008, 0x9280xxxx] 物种
        Breed,                                  // [LO0x0008, 0x9280xxxx] 品种
        Operator,                               // [LO0x0008, 0x9280xxxx] 操作员
        ScanPhysician,                          // [LO0x0008, 0x9280xxxx] 扫描医生 //以上是兽医扩展信息需要从tag(8，9280)中获取相应信息
        /// <summary>
        /// Must stay last. It is added from the user information module rather than from the
        /// patient tags.
        /// </summary>
        DescriptionOfRemoteConsultationPatients // [?]描述远程协商病人 //从用户信息模块中添加
    }
}
