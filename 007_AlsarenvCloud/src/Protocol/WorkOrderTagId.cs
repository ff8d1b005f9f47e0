namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag编码
    /// </summary>
    enum WorkOrderTagId
    {
        //创建时间
        CreateTime = 240001,

        //页索引
        PageIndex = 240002,

        //页大小
        PageSize = 240003,

        //关键字
        Keyword = 240004,

        //总数
        TotalCount = 240005,

        //加载所有
        LoadAll = 240006,

        //上次更新时间
        LastUpdateDateTime = 240007,

        //工单病人
        WorkOrderPatient = 240008,
        //病人Id
        PatientId = 240009,
        //名
        FirstName = 240010,
        //姓
        LastName = 240011,
        //性别
        GenderType = 240012,
        //生日
        Birthday = 240013,
        // 失效日期
        ExpireDate = 240014,
        // 国籍
        Nationality = 240015,
        // 地址
        Address = 240016,
        //病人图片
        PatientImagePath = 240017,

        /// <summary>
        /// Sits beside PatientImagePath with the next explicit number. It must keep 240018 so that
        /// PatientName can keep 240019.
        /// </summary>
        PatientImage =240018,

        //病人名称
        PatientName =240019,

        //工单Id
        WorkOrderId =240020,

        // 工单描述
        WorkOrderDesc = 240021,

        // 工单号
        WorkOrderNumber = 240022,

        //工单来源名称
        WorkOrderSourceName = 240023,

        // 获取诊断包
        GetDiagnosisPackages = 240024,

        // 机构Id集合
        OrganizationIds =240025,

        // 机构Id
        OrganizationId = 240026,

       // 获取诊断包返回
        GetDiagnosisPackagesSuccess =240027,

        // 诊断项
        DiagnosisItem = 240028,

       // 诊断项Id
        DiagnosisItemId = 240029,

        // 诊断项名称
        DiagnosisItemName = 240030,

        // 诊断项描述
        DiagnosisItemDescription = 240031,

        // 诊断项集合
        DiagnosisItems = 240032,

       // 诊断包
        DiagnosisPackage,

        // 诊断包Id
        DiagnosisPackageId,

        // 诊断包名称
        DiagnosisPackageName,

        // 诊断包描述
        DiagnosisPackageDescription,

        // 诊断包集合
        DiagnosisPackages,

        // 获取诊断医生
        GetDiagnosisDoctors,

        // 诊断医生
        DiagnosisDoctor,

        // 诊断医生Id
        DiagnosisDoctorId,

        // 诊断医生姓名
        DiagnosisDoctorName,

        // 获取诊断医生返回
        GetDiagnosisDoctorsSuccess,

        // 诊断医生集合
        DiagnosisDoctors,

        // 创建工单请求
        CreateWorkOrder =240044,

        // 创建工单成功
        CreateWorkOrderSuccess =240045,

        // 诊断包Id集合
        DiagnosisPackageIds,

        // 预约时间
        AppointmentTime =240047,

        // 加载工单请求
        LoadWorkOrders,

        // 加载工单返回
        LoadWorkOrdersSuccess,

        // 工单过滤器
        WorkOrderFilter,

        // 开始时间
        StartTime,

        // 结束时间
        EndTime,

        //工单
        WorkOrder,

        //工单状态
        WorkOrderState,

        //工单集合
        WorkOrders,

        // 刷新工单状态请求
        RefreshWorkOrderState,

        // 加载工单请求
        LoadWorkOrder,

       // 加载工单请求返回
        LoadWorkOrderSuccess,

        // 添加或者获取工单请求
        AddOrGetWorkOrderByPatientId,

        // 添加或者获取工单请求返回
        GetWorkOrderIdSuccess,

        // 创建病例记录请求
        CreateMedicalHistoryRecord,

        // 病例记录
        PatientMedicalHistory,

        // 创建病例记录返回
        CreateMedicalHistoryRecordSuccess,

        // 病例记录Id
        MedicalRecordId,

        // 获取病人病例记录请求
        GetPatientMedicalRecords,

        // 获取病人病例记录返回
        GetPatientMedicalRecordsSuccess,

        // 病例记录
        MedicalRecord,

        // 病例记录集合
        MedicalRecords,

        // 工单来源
        WorkOrderSource,

        // 工单来源集合
        WorkOrderSources,

        // 工单状态集合
        WorkOrderStates,

        // 终端Id集合
        TerminalIds,

        // 终端Id
        TerminalId,

        // 工单来源名称
        SourceName,

        // 根据机构获取用户列表请求
        GetUsersByOrganization,

        // 根据机构获取用户列表响应
        GetUsersByOrganizationSuccess,

        // 删除工单请求
        RemoveWorkOrder,

        // 删除工单响应
        RemoveWorkOrderResult,

        // 获取预约时间段请求
        GetAppointmentTimes,

        // 获取预约时间段响应
        GetAppointmentTimesSuccess,

        // 预约时间段
        AppointmentTimes,

        // 当前服务器时间
        CurrentServerDateTime,

        // 获取机构扩展信息请求
        GetOrganizationExtendedInfo,

        // 获取机构扩展信息响应
        GetOrganizationExtendedInfoSuccess,

        // 最大工单号。
        MaxWorkOrderNumber,

        // 来源Id
        SourceId,

        // 修改工单请求
        UpdateWorkOrder,

        // 修改工单响应
        UpdateWorkOrderSuccess,

        // 根据工单Id加载诊断结果请求
        LoadDiagnosisResultsByWorkOrderId,

        // 用户Id。
        UserId,

        // 根据终端Id加载诊断包
        LoadDiagnosisPackagesWithTerminalId,

        // 根据终端Id加载诊断包响应
        LoadDiagnosisPackagesWithTerminalIdSuccess,

        // 诊断包信息
        DiagnosisPackageInfo,
        // 查找患者名请求
        FindPatientName,
        // 查找患者名响应
        FindPatientNameResult
    }
}
