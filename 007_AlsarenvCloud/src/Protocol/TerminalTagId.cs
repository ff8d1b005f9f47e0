namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag编码
    /// </summary>
    enum TerminalTagId
    {
        // 终端教学文件Id
        TerminalDataId = 210001,
        // 数据类型
        DataType = 210002,
        
        // 添加终端教学数据请求
        AddTerminalData = 210003,
        // 添加终端教学数据返回
        AddTerminalDataSuccess = 210004,

        // 终端教学记录Id
        TerminalRecordId = 210005,

        // 获取终端数据请求
        GetTerminalRecord = 210006,
        // 获取终端教学记录结果
        GetTerminalRecordSuccess = 210007,

        // 存储服务器信息
        StoragerInfo = 210008,
        // 存储服务器地址
        StoragerAddress = 210009,
        // 存储服务器端口
        StoragerPort = 210010,

        //终端Id
        TerminalId = 210011,

        // 记录信息
        RecordInfo = 210012,
        // 考试Id
        ExamId = 210013,
        // 病例检查序列号
        AccessionNumber = 210014,
        // 创建时间
        CreateTime = 210015,
        // 性别类型
        GenderType = 210016,
        // 名
        FirstName = 210017,
        // 姓
        LastName = 210018,
        // 描述
        Desc = 210019,
        // 预览图片
        PreviewImage = 210020,

        // 添加记录
        AddRecord = 210021,
        /// <summary>
        /// Result tag paired with AddRecord. It takes the number directly after the request tag.
        /// </summary>
        AddRecordSuccess = 210022,

        // 病人Id
        PatientId = 210023,
        // 出生日期
        Birthday = 210024,

        // 获取医学影像文件目标Url请求
        GetTerminalDataTargetUrl = 210025,
        // 获取医学影像文件目标Url请求返回
        GetTerminalDataTargetUrlResult = 210026,

        // 终端数据目标Url
        TerminalDataTargetUrl = 210027,

        // 预览图片文件标识
        PreivewImageFileToken = 210028,
        // 图片文件标识集合
        ImageFileTokens = 210029,
        // 图片文件标识
        ImageFileToken = 210030,

        // 目标应用程序
        Application = 210031,

        // 删除病例请求
        DeleteRecord = 210032,

        //是否完成
        IsFinished = 210033,

        //是否使用AI诊断
        UseAIDiagnosis = 210034,

        // Tags of the newer client messages (the client layer's requests, replies and notifications).
        AddRecordDataRequest1,
        AddRecordRequest3,
        WorkOrderId,
        AccountId,
        PrelDiagnosis,
        Mobile,
        ExamDoctor,
        TerminalRecordSource,
        Age,
        ToExperts,
    }
}
