/*
 * Holds the fixed identifiers of report templates and groups them into a Chinese list and an
 * English list. The two lists share four of their seven entries, so an id being in one list does
 * not mean it is absent from the other.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Common
{
    /// <summary>
    /// The fields are public static and not readonly, so any code can reassign them at run time.
    /// </summary>
    public class CommonConst
    {
        /// <summary>
        /// 默认中文报告模板标识
        /// </summary>
        public static string DefaultChineseReportTemplateId = "2013ff22-1147-4d67-9fb3-d6ec1f28d39e"; 

        /// <summary>
        /// 默认宠物中文报告模板标识
        /// </summary>
        public static string PetChineseReportTemplateId = "627596fe-b317-4275-8b5b-85e6b0549c48";

        /// <summary>
        /// AI科室中文报告模板标识
        /// </summary>
        public static string AIChineseReportTemplateId = "e8f73754-d395-4527-8e5d-a467a42223e8";

        /// <summary>
        /// AI科室英文报告模板标识
        /// </summary>
        public static string AIEnglishReportTemplateId = "c86da44f-c7a4-4c5c-b2fd-cf4beddc5d36";

        /// <summary>
        /// 默认英文报告模板标识
        /// </summary>
        public static string DefaultEnglishReportTemplateId = "c75da44f-c7a4-4c5c-b2fd-cf4beddc5d36";

        /// <summary>
        /// 默认宠物英文报告模板标识
        /// </summary>
        public static string PetEnglishReportTemplateId = "b31cda3d-03f5-4b1c-a697-7538dbcb645d";

        /// <summary>
        /// 只有图片的英文报告模板
        /// </summary>
        public static string ImageOnlyEnglishReportTemplateId = "53381c8a-5193-420a-aef1-0b36be3f2535";

        /// <summary>
        /// KidneyReporttemplateid 英文
        /// </summary>
        public static string KidneyEnglishReportTemplateId = "faf605db-5e99-4158-abf3-18f0f6cc4597";
        /// <summary>
        /// obReporttemplateid  英文
        /// </summary>
        public static string OBEnglishReportTemplateId = "e60b97f1-95c3-47f7-bd71-2766cc02e51a";

        /// <summary>
        /// ReproductivereportTemplateId 英文
        /// </summary>
        public static string ReproEnglishReportTemplateId = "f9603c19-16d6-4a5d-875d-ccc58ff5f5ca";

        /// <summary>
        /// Built once when the class is initialized, from the values the fields above already hold;
        /// reassigning a field later does not change this list. Besides the Chinese ids, it holds
        /// the image-only, kidney, OB and reproductive ids.
        /// </summary>
        public static List<string> lstChineseIds = new List<string>
        {
            DefaultChineseReportTemplateId,
            PetChineseReportTemplateId,
            ImageOnlyEnglishReportTemplateId,
            KidneyEnglishReportTemplateId,
            OBEnglishReportTemplateId,
            ReproEnglishReportTemplateId,
            AIChineseReportTemplateId
        };


        /// <summary>
        /// Also filled once at initialization. Apart from the default, pet and AI entries, it holds
        /// the same four ids as the Chinese list, and both lists can still be changed by callers.
        /// </summary>
        public static List<string> lstEnglishIds = new List<string>
        {
            DefaultEnglishReportTemplateId,
            PetEnglishReportTemplateId,
            ImageOnlyEnglishReportTemplateId,
            KidneyEnglishReportTemplateId,
            OBEnglishReportTemplateId,
            ReproEnglishReportTemplateId,
            AIEnglishReportTemplateId
        };

    }
}
