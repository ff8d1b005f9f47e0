/*
 * Represents a tag that identifies a report element by an Id and a Name, together with a default
 * flag, a tag type and an unserialized display name, and predefines a catalog of shared tag
 * instances. Equality and hashing use only Id and Name, so a tag rebuilt from serialized data
 * matches the predefined instance with the same pair, and lookups such as DefaultTags.Contains
 * work by value. Static initializers run in textual order, so DefaultTableTags and DefaultTags,
 * declared after every tag they list, hold the built instances; moved above those tags they would
 * hold nulls. Every tag in DefaultTableTags is also in DefaultTags.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    /// <summary>
    /// 元素标签
    /// </summary>
    [DataContract(IsReference = true, Namespace = "")]
    [Serializable, JsonObject]
    public class ElementTag : IEquatable<ElementTag>
    {
        /// <summary>
        /// 获取标签Id
        /// </summary>
        [DataMember]
        public string Id { get; private set; }

        /// <summary>
        /// 获取标签名称
        /// </summary>
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        /// 获取或设置标签的显示名称
        /// </summary>
        [JsonIgnore]
        public string DisplayName { get; set; }

        /// <summary>
        /// 是否是默认标签
        /// </summary>
        [DataMember]
        public bool IsDefault { get; private set; }

        /// <summary>
        /// Unlike DisplayName this is serialized, but like IsDefault it is fixed by the constructor
        /// and plays no part in Equals or GetHashCode, so two tags that differ only in their type
        /// compare equal and hash alike.
        /// </summary>
        [DataMember]
        public ElementTagType ElementTagType { get; private set; }

        /// <summary>
        /// 初始化新的 <see cref="ElementTag"/> 实例
        /// </summary>
        /// <param name="id">标签的唯一标识符</param>
        /// <param name="name">标签的名称</param>
        /// <param name="isDefault">是否是默认标签</param>
        /// <param name="elementTagType">模板标签类型</param>
        /// <param name="displayName">展示名称</param>
        public ElementTag(string id, string name, bool isDefault, ElementTagType elementTagType = ElementTagType.General, string displayName = "")
        {
            // No argument is checked: a null or empty id and name are stored as given, and Equals
            // and GetHashCode are written to tolerate null in both.
            Id = id;
            // The data contract sets IsReference, so a data-contract serializer writing one shared
            // tag instance several times in a graph writes it once and refers back to it
            // afterwards.
            Name = name;
            // IsDefault is only stored here for callers to read; nothing in this class branches on
            // it.
            IsDefault = isDefault;
            // When omitted this is General, the same value that all but two predefined tags pass
            // explicitly.
            ElementTagType = elementTagType;
            // DisplayName defaults to an empty string and stays settable after construction, so
            // relabelling a predefined instance is seen by every holder of that same object.
            // JsonIgnore keeps it out of JSON, and without DataMember it is also left out of
            // data-contract serialization.
            DisplayName = displayName;
        }

        /// <summary>
        /// 判断当年实例和目标实例是否相等
        /// </summary>
        public bool Equals(ElementTag other)
        {
            // The class defines no == operator, so this is a reference test and a null argument is
            // never equal.
            if (other == null) return false;
            // string.Equals here is ordinal and case-sensitive and treats two nulls as equal.
            // IsDefault, ElementTagType and DisplayName are ignored, so new
            // ElementTag(PatientId.Id, "PatientId", false) equals PatientId. Two tags that share
            // an Id but have different Names are not equal.
            return string.Equals(Id, other.Id) && string.Equals(Name, other.Name);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // The is test accepts ElementTag and any subclass, then defers to the typed overload,
            // so both Equals methods give the same answer for the same pair.
            return obj is ElementTag && Equals((ElementTag)obj);
        }

        /// <summary>
        /// 根据当前实例中某些属性计算的Hash值.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiplication by 397 wrap on overflow instead of throwing when
            // the build checks arithmetic.
            unchecked
            {
                // Uses the same two fields as Equals, so equal tags always hash alike. A null
                // field contributes 0. For example, a null Id with a Name whose hash is 5 gives (0
                // * 397) ^ 5 = 5. The multiplier keeps Id and Name from being folded in
                // symmetrically.
                return ((Id != null ? Id.GetHashCode() : 0) * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            }
        }

        /// <summary>
        /// 返回当前实例的字符串表示
        /// </summary>
        public override string ToString()
        {
            // Returns Name alone, so a tag appears by its name wherever it is turned into text.
            // The result is null if the tag was built with a null name.
            return Name;
        }


        /// <summary>
        /// Every predefined tag from here on is created with isDefault true, except AIIndexFlag
        /// further down. That flag is separate from membership in DefaultTags: several flagged
        /// tags, such as RecordId, are in neither list.
        /// </summary>
        public static ElementTag PatientId = new ElementTag("90bbaa61-a91d-4399-a3f4-df29117d2d59", "PatientId", true, ElementTagType.General);
        public static ElementTag PatientName = new ElementTag("91bbaa61-a91d-4399-a3f4-df29117d2d59", "PatientName", true, ElementTagType.General);
        public static ElementTag PatientAge = new ElementTag("92bbaa61-a91d-4399-a3f4-df29117d2d59", "PatientAge", true, ElementTagType.General);
        public static ElementTag PatientGender = new ElementTag("93bbaa61-a91d-4399-a3f4-df29117d2d59", "PatientGender", true, ElementTagType.General);
        public static ElementTag PatientPhoneNumber = new ElementTag("94bbaa61-a91d-4399-a3f4-df29117d2d59", "PatientPhoneNumber", true, ElementTagType.General);
        public static ElementTag PatientExamDate = new ElementTag("95bbaa61-a91d-4399-a3f4-df29117d2d59", "PatientExamDate", true, ElementTagType.General);
        public static ElementTag PatientInspectionItems = new ElementTag("96baa61-a91d-4399-a3f4-df29117d2d59", "PatientInspectionItems", true, ElementTagType.General);
        public static ElementTag PatientLMP = new ElementTag("97baa61-a91d-4399-a3f4-df29117d2d59", "PatientLMP", true, ElementTagType.General);
        public static ElementTag PatientGA = new ElementTag("98bbaa61-a91d-4399-a3f4-df29117d2d59", "PatientGA", true, ElementTagType.General);
        public static ElementTag PatientEDD = new ElementTag("99bbaa61-a91d-4399-a3f4-df29117d2d59", "PatientEDD", true, ElementTagType.General);
        public static ElementTag PatientPerfPhysician = new ElementTag("9abbaa61-a91d-4399-a3f4-df29117d2d59", "PatientPerfPhysician", true, ElementTagType.General);
        public static ElementTag PatientInspectionSite = new ElementTag("9bbbaa61-a91d-4399-a3f4-df29117d2d59", "PatientInspectionSite", true, ElementTagType.General);
        public static ElementTag PatientExaminationWay = new ElementTag("9cbbaa61-a91d-4399-a3f4-df29117d2d59", "PatientExaminationWay", true, ElementTagType.General);

        /// <summary>
        /// ReportDescription and ReportSummary are the only predefined tags of type
        /// DiagnosticEntry. Because equality ignores the type, a General tag with the same Id and
        /// Name still compares equal to them.
        /// </summary>
        public static ElementTag ReportDescription = new ElementTag("9dbbaa61-a91d-4399-a3f4-df29117d2d59", "ReportDescription", true,
            ElementTagType.DiagnosticEntry);
        public static ElementTag ReportSummary = new ElementTag("9ebbaa61-a91d-4399-a3f4-df29117d2d59", "ReportSummary", true,
            ElementTagType.DiagnosticEntry);
        /// <summary>
        /// ReportWorkSheet is listed in both DefaultTags and DefaultTableTags, while ReportImages
        /// and ReportOBGraph are only in DefaultTags.
        /// </summary>
        public static ElementTag ReportImages = new ElementTag("9fbbaa61-a91d-4399-a3f4-df29117d2d59", "ReportImages", true, ElementTagType.General);
        public static ElementTag ReportOBGraph = new ElementTag("9a0baa61-a91d-4399-a3f4-df29117d2d59", "ReportOBGraph", true, ElementTagType.General);
        public static ElementTag ReportWorkSheet = new ElementTag("9a1baa61-a91d-4399-a3f4-df29117d2d59", "ReportWorkSheet", true, ElementTagType.General);
        /// <summary>
        /// PatientCheckNumber and PatientApplicationDepartment are declared after the Report tags
        /// but sit among the patient tags in DefaultTags. The order inside each list comes from its
        /// initializer, not from the order in which the fields are declared.
        /// </summary>
        public static ElementTag PatientCheckNumber = new ElementTag("9a2baa61-a91d-4399-a3f4-df29117d2d59", "PatientCheckNumber", true, ElementTagType.General);
        public static ElementTag PatientApplicationDepartment = new ElementTag("9a3baa61-a91d-4399-a3f4-df29117d2d59", "PatientApplicationDepartment", true, ElementTagType.General);

        /// <summary>
        /// RecordId through ReportType are flagged default but appear in neither DefaultTags nor
        /// DefaultTableTags. Enumerating those lists never yields them, so code that needs these
        /// tags must name these fields directly.
        /// </summary>
        public static ElementTag RecordId = new ElementTag("9a4baa61-a91d-4399-a3f4-df29117d2d59", "RecordId", true, ElementTagType.General);
        public static ElementTag ExamId = new ElementTag("9a5baa61-a91d-4399-a3f4-df29117d2d59", "ExamId", true, ElementTagType.General);
        public static ElementTag UpdateTime = new ElementTag("9a6baa61-a91d-4399-a3f4-df29117d2d59", "UpdateTime", true, ElementTagType.General);
        public static ElementTag CreateUserId = new ElementTag("9a7baa61-a91d-4399-a3f4-df29117d2d59", "CreateUserId", true, ElementTagType.General);
        public static ElementTag CreateUserName = new ElementTag("9b7baa61-a91d-4399-a3f4-df29117d2d59", "CreateUserName", true, ElementTagType.General);
        public static ElementTag CreateUserFirstName = new ElementTag("9c7baa61-a91d-4399-a3f4-df29117d2d59", "CreateUserFirstName", true, ElementTagType.General);
        public static ElementTag CreateUserLastName = new ElementTag("9d7baa61-a91d-4399-a3f4-df29117d2d59", "CreateUserLastName", true, ElementTagType.General);
        public static ElementTag CreateUserNickName = new ElementTag("9e7baa61-a91d-4399-a3f4-df29117d2d59", "CreateUserNickName", true, ElementTagType.General);
        public static ElementTag CreateTime = new ElementTag("9a8baa61-a91d-4399-a3f4-df29117d2d59", "CreateTime", true, ElementTagType.General);
        public static ElementTag ReportType = new ElementTag("9a9baa61-a91d-4399-a3f4-df29117d2d59", "ReportType", true, ElementTagType.General);
        public static ElementTag PatientBirthday = new ElementTag("9aabaa61-a91d-4399-a3f4-df29117d2d59", "PatientBirthday", true, ElementTagType.General);
        public static ElementTag PatientDeviceNumber = new ElementTag("1abbaa61-a91d-4399-a3f4-df29117d2d59", "PatientDeviceNumber", true, ElementTagType.General);
        public static ElementTag PatientOutpatientNumber = new ElementTag("2abbaa61-a91d-4399-a3f4-df29117d2d59", "PatientOutpatientNumber", true, ElementTagType.General);
        public static ElementTag PatientUltrasonicNumber = new ElementTag("3abbaa61-a91d-4399-a3f4-df29117d2d59", "PatientUltrasonicNumber", true, ElementTagType.General);
        public static ElementTag ReportTime = new ElementTag("4abbaa61-a91d-4399-a3f4-df29117d2d59", "ReportTime", true, ElementTagType.General);
        
        /// <summary>
        /// 部位系列检查号，同一研究内不同部位的检查号码
        /// </summary>
        public static ElementTag ConsultationNumber = new ElementTag("1acgaa61-a91d-4397-a3f4-df29144d2d55", "ConsultationNumber", true, ElementTagType.General);

        /// <summary>
        /// 报告医生
        /// </summary>
        public static ElementTag ReportPhysician = new ElementTag("5abbaa61-a91d-4399-a3f4-df29117d2d59", "ReportPhysician", true, ElementTagType.General);

        /// <summary>
        /// 检查医生
        /// </summary>
        public static ElementTag InspectionPhysician = new ElementTag("6abbaa61-a91d-4399-a3f4-df29117d2d59", "InspectionPhysician", true, ElementTagType.General);

        /// <summary>
        /// 医院名称
        /// </summary>
        public static ElementTag HospitalName = new ElementTag("7abbaa61-a91d-4399-a3f4-df29117d2d59", "HospitalName", true, ElementTagType.General);

        /// <summary>
        /// 科室地点
        /// </summary>
        public static ElementTag HospitalDepartment = new ElementTag("9E4D1A91-44D6-46AE-AF29-34FFCB6A34A9", "HospitalDepartment", true, ElementTagType.General);

        /// <summary>
        /// 医院地址
        /// </summary>
        public static ElementTag HospitalAddress = new ElementTag("A8BF19D0-556C-4C32-B5CB-41EA30027505", "HospitalAddress", true, ElementTagType.General);
        
        /// <summary>
        /// 执行医生
        /// </summary>
        public static ElementTag PerformingPhysician = new ElementTag("48EE0F65-B86C-4591-BDAB-14D46EEB4C30", "PerformingPhysician", true, ElementTagType.General);
        /// <summary>
        /// 送检医生
        /// </summary>
        public static ElementTag ReferringPhysician = new ElementTag("BD4049E6-6847-46FA-A70E-991533BC67F7", "ReferringPhysician", true, ElementTagType.General);

        /// <summary>
        /// 妇科信息
        /// </summary>
        public static ElementTag ObInfo = new ElementTag("877FAFEA-4E47-4E76-A93F-10950B9ABA1A", "ObInfo", true, ElementTagType.General);

        /// <summary>
        /// FetalBiophysicalScore belongs to both default lists, like ObInfo, Wms, StrainRate and
        /// FetusA to FetusD.
        /// </summary>
        public static ElementTag FetalBiophysicalScore = new ElementTag("157017B8-6FC5-4677-9818-605601D907AC", "FetalBiophysicalScore", true, ElementTagType.General);

        /// <summary>
        /// AutoFollicle is in both default lists, while its Images companion on the next line is
        /// only in DefaultTags.
        /// </summary>
        public static ElementTag AutoFollicle = new ElementTag("B38D4CE8-5B1B-4432-8474-EDF70A3FF6CF", "AutoFollicle", true, ElementTagType.General);
        /// <summary>
        /// Listed in DefaultTags next to AutoFollicle but absent from DefaultTableTags, so only the
        /// measurement tag, not the image tag, is enumerated as a table tag.
        /// </summary>
        public static ElementTag AutoFollicleImages = new ElementTag("019EA88D-58F0-4639-809D-A5A524DADFC1", "AutoFollicleImages", true, ElementTagType.General);

        /// <summary>
        /// AutoFollicle3D follows the same pattern as AutoFollicle: it is in both lists, and
        /// AutoFollicle3DImages below is only in DefaultTags.
        /// </summary>
        public static ElementTag AutoFollicle3D = new ElementTag("66A8781E-9F2B-42B9-997E-A40BDA3C3728", "AutoFollicle3D", true, ElementTagType.General);
        public static ElementTag AutoFollicle3DImages = new ElementTag("0E696819-AE15-4AC4-81A4-645A2F53F958", "AutoFollicle3DImages", true, ElementTagType.General);

        /// <summary>
        /// 室壁运动
        /// </summary>
        public static ElementTag Wms = new ElementTag("5B810BC6-6101-4F90-83CE-D31BDE97A07B", "WMS", true, ElementTagType.General);

        /// <summary>
        /// 应变率
        /// </summary>
        public static ElementTag StrainRate = new ElementTag("3B466E45-070E-41DF-A00D-D96D5797C85F", "StrainRate", true, ElementTagType.General);

        /// <summary>
        /// 孕周计算方式
        /// </summary>
        public static ElementTag GestationalAgeOriginDescription = new ElementTag("F46A48B1-96BB-475E-8EF7-5CBFF22AAECB", "GestationalAgeOriginDescription", true, ElementTagType.General);

        /// <summary>
        /// 孕周计算结果
        /// </summary>
        public static ElementTag GestationalAgeOriginValue = new ElementTag("9569465B-FCCB-4E04-8B6B-D4624224722D", "GestationalAgeOriginValue", true, ElementTagType.General);

        /// <summary>
        /// 所有者，表示宠物报告的主人
        /// </summary>
        public static ElementTag Owner = new ElementTag("DB1202FB-51DF-4EB7-903A-2F6740CAD74B", "Owner", true, ElementTagType.General);

        /// <summary>
        /// 宠物物种
        /// </summary>
        public static ElementTag Species = new ElementTag("FC5F7564-B63F-4185-8E1C-FC4BC5046332", "Species", true, ElementTagType.General);
        /// <summary>
        /// 宠物品种
        /// </summary>
        public static ElementTag Breed = new ElementTag("B7631C99-706A-48D8-A6DF-1C11F90106C9", "Breed", true, ElementTagType.General);

        /// <summary>
        /// 多胎其中一胎，表格据此生成,类型为Table
        /// </summary>
        public static ElementTag FetusA = new ElementTag("4D916526-9947-4EDE-8630-337632A35627", "FetusA", true, ElementTagType.General);

        /// <summary>
        /// 多胎其中一胎，表格据此生成,类型为Table
        /// </summary>
        public static ElementTag FetusB = new ElementTag("B5A2AAE5-4DDB-4945-9515-82DB367B04F2", "FetusB", true, ElementTagType.General);

        /// <summary>
        /// 多胎其中一胎，表格据此生成,类型为Table
        /// </summary>
        public static ElementTag FetusC = new ElementTag("35C22E6B-D15E-43CD-88F9-99AA79C3575D", "FetusC", true, ElementTagType.General);

        /// <summary>
        /// 多胎其中一胎，表格据此生成,类型为Table
        /// </summary>
        public static ElementTag FetusD = new ElementTag("24498307-BB99-458B-8EC0-AC8434DE491D", "FetusD", true, ElementTagType.General);

        /// <summary>
        /// 身高
        /// </summary>
        public static ElementTag PatientHeight = new ElementTag("9556EA12-CFB3-4AD5-8717-1057D1D5A3EE", "PatientHeight", true, ElementTagType.General);
        /// <summary>
        /// 体重
        /// </summary>
        public static ElementTag PatientWeight = new ElementTag("0003B8C3-397C-4688-985D-55B757E3855D", "PatientWeight", true, ElementTagType.General);
        /// <summary>
        /// 体表面积
        /// </summary>
        public static ElementTag BSA = new ElementTag("5AAC30D9-FCE3-4FD0-998C-3A9E2D54F312", "BSA", true, ElementTagType.General);

        /// <summary>
        /// AB
        /// </summary>
        public static ElementTag AB = new ElementTag("5AAC30D9-FCE3-4FD0-998C-3A9E2D54F312", "AB", true, ElementTagType.General);
        /// <summary>
        /// 宫外孕
        /// </summary>
        public static ElementTag Ectopic = new ElementTag("5B2BF3CE-62B2-4BE8-8685-29DB9A62465B", "Ectopic", true, ElementTagType.General);
        /// <summary>
        /// 孕次
        /// </summary>
        public static ElementTag Gravida = new ElementTag("04FA2451-BDD0-45E4-931B-3D01E95123E0", "Gravida", true, ElementTagType.General);
        /// <summary>
        /// 产次
        /// </summary>
        public static ElementTag Para = new ElementTag("04FA2451-BDD0-45E4-931B-3D01E95123E0", "Para", true, ElementTagType.General);
        /// <summary>
        /// 前列腺PSA
        /// </summary>
        public static ElementTag PSA = new ElementTag("3969C8BE-7715-4423-919E-51D6EBEBFA8E", "PSA", true, ElementTagType.General);
        /// <summary>
        /// 前列腺指数PSA
        /// </summary>
        public static ElementTag PPSACoefficient = new ElementTag("C64CC111-3557-4B29-ACBF-678816235694", "PPSACoefficient", true, ElementTagType.General);
        /// <summary>
        /// 体重指数
        /// </summary>
        public static ElementTag BMI = new ElementTag("91D8F2DE-331F-49E5-95C0-1AEF9D566185", "BMI", true, ElementTagType.General);
        /// <summary>
        /// 心率
        /// </summary>
        public static ElementTag HR = new ElementTag("33D46E3F-A089-4B0A-8D1D-F4C7556BD62D", "HR", true, ElementTagType.General);
        /// <summary>
        /// 收缩压
        /// </summary>
        public static ElementTag SBP = new ElementTag("EFB98909-D077-4650-9235-B4C9EA111BA3", "SBP", true, ElementTagType.General);
        /// <summary>
        /// 舒张压
        /// </summary>
        public static ElementTag DBP = new ElementTag("BFEE3EE4-E98E-4981-9A55-80761F3903CD", "DBP", true, ElementTagType.General);

        /// <summary>
        /// 胎儿数
        /// </summary>
        public static ElementTag FetusNumber = new ElementTag("5E0FFEF1-1A67-44D2-BF3D-527F27FCC171", "FetusNumber", true, ElementTagType.General);
        
        /// <summary>
        /// 操作者
        /// </summary>
        public static ElementTag Operator = new ElementTag("0FC1FC7D-2D87-4C6C-A54B-3033B8DB922B", "Operator", true, ElementTagType.General);
        /// <summary>
        /// 第二就诊卡
        /// </summary>
        public static ElementTag SecondId = new ElementTag("B57E11C6-1DA4-4119-810D-F823AB42D86D", "SecondId", true, ElementTagType.General);

        /// <summary>
        /// 影像检查号
        /// </summary>
        public static ElementTag AccessionNumber = new ElementTag("21B58982-52C6-4F79-B9B2-57BD109F42A1", "AccessionNumber", true, ElementTagType.General);
        /// <summary>
        /// 病理号
        /// </summary>
        public static ElementTag PatientUniqueCode = new ElementTag("43D40A8E-16FA-4528-B69D-C160F9B24AD5", "PatientUniqueCode", true, ElementTagType.General);

        /// <summary>
        /// 为临床/既往史
        /// </summary>
        public static ElementTag History = new ElementTag("12340A8E-16FA-4528-B69D-C160F9B24AD5", "History", true, ElementTagType.General);


        /// <summary>
        /// 其他，检查部位
        /// </summary>
        public static ElementTag PatientPresentation = new ElementTag("CD340A8E-16FA-4321-B69D-C140F9F24AD5", "PatientPresentation", true, ElementTagType.General);

        /// <summary>
        /// 远程会诊病人描述（从用户信息模块中添加）
        /// </summary>
        public static ElementTag DescriptionOfRemoteConsultationPatients = new ElementTag("D3C0A6E1-52B4-4F7A-9E21-7A4C2B9F1E63", "DescriptionOfRemoteConsultationPatients", true, ElementTagType.General);
        // Tags the client logic (013) reads; ids made for this solution (uuid5 of the tag name).
        public static ElementTag ScanPhysician = new ElementTag("478ae00e-c233-5f53-b97f-0f9a64238625", "ScanPhysician", true, ElementTagType.General);
        /// <summary>
        /// Like ScanPhysician above and the tags through EditReporttime below, DigitalSignature is
        /// in neither default list. The same holds for Gravida, SecondId, AccessionNumber,
        /// DescriptionOfRemoteConsultationPatients, ReportNormalValueTips and AIIndexFlag, so these
        /// tags are reached only by naming their fields.
        /// </summary>
        public static ElementTag DigitalSignature = new ElementTag("17bb881b-7292-559f-aac3-9e92be5268ce", "DigitalSignature", true, ElementTagType.General);
        public static ElementTag ApplyForHospital = new ElementTag("00f3f6fa-bbc1-505b-a187-b8720dbdadbf", "ApplyForHospital", true, ElementTagType.General);
        public static ElementTag ConsultationHospital = new ElementTag("6b5c0909-3485-5f43-9ddf-54163068e26a", "ConsultationHospital", true, ElementTagType.General);
        /// <summary>
        /// The name is compared case-sensitively, so a tag built with the same Id but the name
        /// EditReportTime would not equal this one.
        /// </summary>
        public static ElementTag EditReporttime = new ElementTag("62171ed8-55d3-53c9-9f8c-931218fb8d92", "EditReporttime", true, ElementTagType.General);

        /// <summary>
        /// The normal-value tips of the report (text, read from the report JSON).
        /// </summary>
        public static ElementTag ReportNormalValueTips = new ElementTag("CC6DABFB-9290-48BA-9943-20213A8E2866", "ReportNormalValueTips", true, ElementTagType.General);

        /// <summary>
        /// 检查部位（单选）
        /// </summary>
        public static ElementTag PatientInspectionSiteSingle = new ElementTag("CD340A5E-16FA-4321-B79D-C14012F24AD5", "PatientInspectionSiteSingle", true, ElementTagType.General);

        /// <summary>
        /// AI指征
        /// </summary>
        public static ElementTag AIIndexFlag = new ElementTag("11340A5E-15FA-4321-B79D-C13212F24AD5", "AIIndexFlag", false, ElementTagType.General);


        /// <summary>
        /// 默认的列表标签
        /// </summary>
        public static IEnumerable<ElementTag> DefaultTableTags = new List<ElementTag>
        {
            ObInfo,
            ReportWorkSheet,
            FetalBiophysicalScore,
            AutoFollicle,
            AutoFollicle3D,
            Wms,
            StrainRate,
            FetusA,
            FetusB,
            FetusC,
            FetusD
        };

        /// <summary>
        /// 默认的标签
        /// </summary>
        public static IEnumerable<ElementTag> DefaultTags = new List<ElementTag>
        {
            HospitalName,
            PatientId, PatientName, PatientAge, PatientGender, PatientPhoneNumber, PatientGA, PatientEDD, PatientLMP, PatientExamDate,
            PatientInspectionItems, PatientInspectionSite, PatientExaminationWay,
            PatientCheckNumber,
            PatientApplicationDepartment,
            PatientPerfPhysician,
            PatientDeviceNumber, PatientOutpatientNumber, PatientUltrasonicNumber,
            ReportDescription, ReportSummary,
            ReportImages, ReportOBGraph, ReportWorkSheet,
            PatientBirthday, ReportTime, ReportPhysician, InspectionPhysician, HospitalDepartment, HospitalAddress, ReferringPhysician, PerformingPhysician,
            ObInfo, FetalBiophysicalScore, AutoFollicle, AutoFollicleImages, AutoFollicle3D, AutoFollicle3DImages,
            Wms, StrainRate, GestationalAgeOriginDescription, GestationalAgeOriginValue, Owner, Species, Breed,
            FetusA, FetusB, FetusC, FetusD, PatientHeight, PatientWeight, BSA, AB, Ectopic, Para, PSA, PPSACoefficient, BMI, HR, SBP, DBP,
            FetusNumber, Operator, PatientUniqueCode,History,PatientPresentation,PatientInspectionSiteSingle,
            ConsultationNumber,
 
        };
    }
}
