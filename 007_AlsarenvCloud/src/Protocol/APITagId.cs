namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag numbers for the data API messages, in the 310000 range. Request and result pairs use
    /// consecutive numbers, for example 310001 and 310002. The numbers go on the wire, so existing
    /// ones must never change or be reused.
    /// </summary>
    enum APITagId
    {
        /// <summary>
        /// 根据报告Id获取报告Vid请求
        /// </summary>
        FindReportByIdRequest = 310001,

        /// <summary>
        /// 根据报告Id获取报告Vid返回
        /// </summary>
        FindReportByIdResult = 310002,

        /// <summary>
        /// 报告Id
        /// </summary>
        ReportId = 310003,

        /// <summary>
        /// 获取云存储服务地址请求
        /// </summary>
        FindApiStorageServerRequest = 310004,

        /// <summary>
        /// 获取云存储服务地址返回
        /// </summary>
        FindApiStorageServerResult = 310005,

        /// <summary>
        /// 云存储服务地址
        /// </summary>
        ServerUrl = 310006,

        /// <summary>
        /// 获取云端新的按患者分组的检查数据列表请求
        /// </summary>
        FindExamDatasRequest = 310007,

        /// <summary>
        /// 获取云端新的按患者分组的检查数据列表返回
        /// </summary>
        FindExamDatasResult = 310008,

        /// <summary>
        /// 指定的患者ID不存在
        /// </summary>
        PatientNotExistResult = 310009,

        /// <summary>
        /// 指定的检查ID不存在
        /// </summary>
        ExamNotExistResult = 310010,

        /// <summary>
        /// 患者ID集合
        /// </summary>
        PatientIds = 310011,

        /// <summary>
        /// 患者ID
        /// </summary>
        PatientId = 310012,

        /// <summary>
        /// 检查数据列表
        /// </summary>
        ExamDatas = 310013,

        /// <summary>
        /// 检查数据
        /// </summary>
        ExamData = 310014,

        /// <summary>
        /// 检查ID
        /// </summary>
        ExamId = 310015,

        /// <summary>
        /// 检查时间
        /// </summary>
        ExamDate = 310016,

        /// <summary>
        /// 获取根据检查ID获取该检查的所有图像集(VID)请求
        /// </summary>
        FindExamDataImagesByRecordIdRequest = 310017,

        /// <summary>
        /// 指定的检查IDs不存在
        /// </summary>
        ExamDatasNotExistResult = 310018,

        /// <summary>
        /// 获取根据检查ID获取该检查的所有图像集(VID)返回
        /// </summary>
        FindExamDataImagesResult = 310019,

        /// <summary>
        /// 终端检查ID
        /// </summary>
        TerminalRecordId = 310020,

        /// <summary>
        /// VID列表
        /// </summary>
        ExamDataImages = 310021,

        /// <summary>
        /// Vid
        /// </summary>
        ExamDataImage = 310022,

        /// <summary>
        /// 程序名称
        /// </summary>
        Application = 310023,

        /// <summary>
        /// 文件名称
        /// </summary>
        FileName = 310024,

        /// <summary>
        /// 文件类型
        /// </summary>
        VidType = 310025,

        /// <summary>
        /// 通过检查Id和图片类型获取图像(VID)列表
        /// </summary>
        FindExamDataImagesByRecordIdWithImageTypeRequest = 310026,

        /// <summary>
        /// 图片类型
        /// </summary>
        ImageType = 310027,
    }
}
