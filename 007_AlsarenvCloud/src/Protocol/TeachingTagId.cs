namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag numbers for teaching and exam messages, kept in the 400001 block. Each value is the
    /// number sent on the wire, so existing values must not be renumbered or reused. New tags take
    /// the next free number after the highest one.
    /// </summary>
    enum TeachingTagId
    {
        /// <summary>
        /// Every member has an explicit value. Inserting or reordering lines does not shift any
        /// other tag, but two members must never share a number.
        /// </summary>
        Id = 400001,
        // 创建id
        CreatorId = 400002,
        // 查找所有试卷请求
        FindAllExamPapersRequest = 400003,
        // 查找所有试卷返回
        FindAllExamPapersResult = 400004,
        // 是否为练习
        IsExercises = 400005,
        // 试卷信息
        ExamPaperMessage = 400006,
        // 试卷集合
        ExamPapers = 400007,
        // 考试学科集合
        ExamSubjects = 400008,
        // 考试学科信息
        ExamSubjectMessage = 400009,
        // 学科
        Subject = 400010,
        // 选项集合
        Items = 400011,
        // 选项
        Item = 400012,
        // 名称
        Name = 400013,
        // 创建时间
        CreateTime = 400014,
        // 总数
        TotalCount = 400015,
        // 创建考试请求
        CreateExamPaperRequest = 400016,
        // 创建考试返回
        CreateExamPaperResult = 400017,
        // 删除考试请求
        DeleteExamRequest = 400018,
        // 修改考试请求
        UpdateExamRequest = 400019,
        // 考试Id
        ExamId = 400020,
        // 班级ID
        ClassId = 400021,
        // 课程ID
        CourseId = 400022,
        // 学生Id
        StudentId = 400023,
        // 开始时间
        StartTime = 400024,
        // 结束时间
        EndTime = 400025,
        // 答题卡ID
        AnswerSheetId = 400026,
        // 答案单集合ID。
        AnswerSheetIds = 400027,
        // 图片标识
        ImageToken = 400028,
        // 答案集合。
        Answers = 400029,
        // 题目答案详情。
        AnswerDetails = 400030,
        // 学科Id。
        SubjectId = 400031,
        // 完成时间
        TargetTime = 400032,
        // 选项Id
        ItemId = 400033,
        // 是否合格
        IsQualified = 400034,
        // 提交信息
        SubmitedInfo = 400035,
        // 助手Id
        AssistantId = 400036,
        // 答题卡集合
        AnswerSheets = 400037,
        // 学生姓名
        StudetnName = 400038,
        // 班级名称
        ClassName = 400039,
        // 课程名称
        CourseName = 400040,
        // 考试名称
        ExamName = 400041,
        // 学科名称
        SubjectName = 400042,
        // 分数
        Score = 400043,
        // 是否已提交。
        IsSubmitted = 400044,
        // 阅卷是否完成
        IsMarkingEnd = 400045,
        // 答题卡
        AnswerSheetMessage = 400046,
        // 答案详情
        AnswerDetailMessage = 400047,
        // 学科答案
        SubjectAnswerMessage = 400048,
        // 得分
        ScoreItemMessage = 400049,
        // 下发考试请求
        HandOutExamRequest = 400050,
        // 下发考试返回
        HandOutExamResult = 400051,
        // 撤回答题卡请求
        RevokeAnswerSheetRequest = 400052,
        // 撤回终端文件请求
        RevokeTeachingTerminalDataRequest = 400053,
        // 交卷请求
        HandAnswerRequest = 400054,
        // 提交教学评估请求
        CommitTeachingAssessmentRequest = 400055,
        // 移除学生请求
        RemoveStudentRequest = 400056,
        // 根据助教ID查找答题卡请求
        FindAnswerSheetsByAssistantIdRequest = 400057,
        // 根据班级ID查找答题卡请求
        FindAnswerSheetsByClassIdRequest = 400058,
        // 根据答题卡ID查找答题卡请求
        FindAnswerSheetsByIdRequest = 400059,
        // 查找正在进行的考试请求
        FindOnGoingAnswerSheetsRequest = 400060,
        // 查找答题卡返回
        FindAnswerSheetsResult = 400061,
        // 页索引
        PageIndex = 400062,
        // 页大小
        PageSize = 400063,
        // 关键字
        Keyword = 400064,
        // 教师Id
        TeacherId = 400065,
        // 获取班级请求
        GetClassesRequest = 400066,
        // 获取班级返回
        GetClassesResult = 400067,
        // 班级集合
        Classes = 400068,
        // 班级信息
        ClassMessage = 400069,
        // 描述信息
        Description = 400070,
        // 班级状态
        ClassState = 400071,
        // 学生数量
        StudentsCount = 400072,
        // 是否已下发
        IsDistributed = 400073,
        // 根据终端登录帐户Id查找答题卡请求
        FindAnswerSheetsByAccountIdRequest = 400074,
        // 得分集合
        ScoreItems = 400075,
        // 评估者信息
        EvaluatorMessage = 400076,
        // 同意评估者集合
        AgreeEvaluators = 400077,
        // 不同意评估者集合
        DisAgreeEvaluators = 400078,
        // 评估
        EvaluateAbility = 400079,
        // 教学图片文件信息
        TeachingImageFileMessage = 400080,
        // 终端数据文件Id
        TerminalDataFileId = 400081,
        // 终端教学文件文件名
        TerminalDataFileName = 400082,
        // 图片质量
        ImageQuality = 400083,
        // 教学数据信息
        TeachingDataMessage = 400084,
        // 终端数据Id
        TerminalDataId = 400085,
        // 数据类型
        DataType = 400086,
        // 终端数据描述
        TerminalDataDesc = 400087,
        // 预览图片文件标识
        PreviewImageFileToken = 400088,
        // 终端数据集合
        TerminalDataFiles = 400089,
        // 查找教学终端数据请求
        FindTeachingTerminalDatasRequest = 400090,
        // 查找教学终端数据返回
        FindTeachingTerminalDatasResult = 400091,
        // 终端数据集合
        TerminalDatas = 400092,
        // 是否已提交
        HasSubmited = 400093,
        // 助教集合
        Assistants = 400094,
        // 是否是教师
        IsTeacher = 400095,
        // 发送得分请求
        SendScoreRequest = 400096,
        // 根据用户Id查找班级请求
        FindClassesInfoByUserIdRequest = 400097,
        // 查找班级返回
        FindClassesInfoResult = 400098,
        // 考试信息集合
        ExamInfos = 400099,
        // 学生考试信息
        StudentExamInfoMessage = 400100,
        // 查找学生考试信息请求
        FindStudentExamInfoRequest = 400101,
        // 查找学生考试信息返回
        FindStudentExamInfoResult = 400102,
        // 扫描登录教学账号请求
        ScanLoginTeachingAccountRequest = 400103,
        // 唯一码
        UniqueCode = 400104,
        //账户Id
        AccountId = 400105,
        //追加信息
        AdditionalInformation = 400106,
        //图片Id
        ImageId = 400107,
        //查找下发记录请求
        FindDistributionRecordsRequest = 400108,
        //查找下发记录返回
        FindDistributionRecordsResult = 400109,
        //下发信息
        DistributionMessage = 400110,
        //问卷名称
        QuestionaireName = 400111,
        //下发记录
        DistributionRecords = 400112,
        //删除下发记录请求
        DeleteDistributionRequest = 400113,
        //昵称
        NickName = 400114,
        //姓
        LastName = 400115,
        //名
        FirstName = 400116,
        //学生信息
        StudentInfo = 400117,
        //助教信息
        AssistantInfo = 400118,
        //学生信息集合
        StudentInfos = 400119,
        //用户信息
        TeachingUserInfoMessage = 400120,
        //学生信息
        TeachingStudentInfoMessage = 400121,
        //根据班级Id查找学生信息请求
        FindStudentInfosByClassIdRequest = 400122,
        //根据班级Id查找学生信息返回
        FindStudentInfosByClassIdResult = 400123,
        //修改班级信息请求
        EditClassInfoRequest = 400124,
        //考试学科条目信息
        ExamSubjectItemMessage = 400125,
        // 是否为相互评价
        IsMutualEvaluation = 400126,
        //查找学生考试日历请求
        FindStudentExamCalendarRequest = 400127,
        //查找学生考试日历返回
        FindStudentExamCalendarResult = 400128,
        //Evaluation条目信息
        EvaluationItemMessage = 400129,
        //修改学生助教请求
        EditStudentAssistantRequest = 400130,
        //申请加入班级请求
        ApplyJoinClassRequest = 400131,
        //申请加入班级返回
        ApplyJoinClassResult = 400132,
        //状态
        State = 400133,
        //查找已申请学生信息请求
        FindAppliedStudentInfosRequest = 400134,
        //是否同意
        IsAgree = 400135,
        //审批加入班级请求Id
        ApprovalStudentApplicationRequest = 400136,
        // 下发Id
        DistributionId = 400137,
        // 根据下发Id查找答题卡请求
        FindAnswerSheetsByDistributionIdRequest = 400138,
        // 评论
        Comment = 400139,
        // 评估者Id
        EvaluatorId = 400140,
        // 评估内容
        EvaluationItems = 400141,
        // 学生评估者集合
        StudentEvaluators = 400142,
        // 下发记录数量
        DistributionRecordCount = 400143,
        // 查找班级助教请求
        FindClassesAssistantsRequest = 400144,
        // 查找班级助教返回
        FindClassesAssistantsResult = 400145,
        // 起始索引
        StartIndex = 400146,
        // 分配职责集合
        Assignments = 400147,
        // 评估分配职责详情信息
        EvaluationAssignmentMessage = 400148,
        // 查找评估分配详情请求
        FindEvaluationAssignmentsRequest = 400149,
        // 查找评估分配详情返回
        FindEvaluationAssignmentsResult = 400150,
        // 提交教学评估请求2
        CommitTeachingAssessmentRequest2 = 400151,
        // 根据终端登录帐户Id查找答题卡请求2
        FindAnswerSheetsByAccountIdRequest2 = 400152,
        // 根据下发Id查找答题卡请求2
        FindAnswerSheetsByDistributionIdRequest2 = 400153,
        // 根据答题卡ID查找答题卡请求2
        FindAnswerSheetsByIdRequest2 = 400154,
        // 查找答题卡返回2
        FindAnswerSheetsResult2 = 400155,
        // 查找下发记录请求2
        FindDistributionRecordsRequest2 = 400156,
        // 查找下发记录响应2
        FindDistributionRecordsResult2 = 400157,
        // 查找学生考试日历请求2
        FindStudentExamCalendarRequest2 = 400158,
        // 查找学生考试日历返回2
        FindStudentExamCalendarResult2 = 400159,
        // 查找学生考试信息请求2
        FindStudentExamInfoRequest2 = 400160,
        // 教师评估集合
        TeacherEvaluations = 400161,
        // 学生评估集合
        StudentEvaluations = 400162,
        // 教师评论
        TeacherComment = 400163,
        // 学生评论
        StudentComment = 400164,
        // 已申请加入学生信息
        AppliedStudents = 400165,
        // 获取当前用户角色的班级集合请求
        FindUserClassDetailsRequest = 400166,
        // 获取当前用户角色的班级集合响应
        FindUserClassDetailsResult = 400167,
        //状态
        States = 400168,

        // Tags of the newer client messages (the client layer's requests, replies and notifications).
        FindAnswerSheetsByAccountIdRequest4,
        ClassIdsItem,
        ClassIds,
        FindDistributionRecordsRequest3,
        FindShareBestCasesByIdsRequest,
        Ids,
        FindShareBestCasesResult,
        ShareBestCases,
        FindStudentExamCalendarRequest3,
        FindStudentExamInfoRequest4,
        FindUserClassDetailsRequest2,
        FindUserClassDetailsResult2,
        TeachingUserInfos,
        ShareBestCaseMessage,
        Title,
    }


}
