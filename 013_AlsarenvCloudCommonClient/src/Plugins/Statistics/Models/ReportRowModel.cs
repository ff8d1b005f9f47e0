/*
 * Defines an immutable row of exam and diagnosis values, plus a property attribute that records a
 * column width for some of them. Only ExamDate, ExamItem and the two diagnosis results carry a
 * width; Name, Gender and Age carry none.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.Models
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ColWidthAttribute:Attribute
    {
        public ColWidthAttribute(int width)
        {
            Width = width;
        }

        public int Width { get; }
    }

    public class ReportRowModel
    {
        [ColWidth(24)]
        public DateTime ExamDate { get;}

        public string Name { get; }

        public string Gender { get; }

        public string Age { get; }

        [ColWidth(24)]
        public string ExamItem { get; }

        [ColWidth(20)]
        public string CarotidDiagnosisResult { get;}

        [ColWidth(20)]
        public string MammaryGlandDiagnosisResult { get; }

      
        /// <summary>
        /// diangosisItem is stored as ExamItem and diagnosisResult as CarotidDiagnosisResult. Both
        /// diagnosis results default to empty strings, so a row can be built with only the exam
        /// item.
        /// </summary>
        public ReportRowModel(DateTime examDate, string name, string gender, string age, string diangosisItem, string diagnosisResult = "",string mammaryGlandDiagnosisResult = "")
        {
            ExamDate = examDate;
            Name = name;
            Gender = gender;
            Age = age;
            ExamItem = diangosisItem;
            CarotidDiagnosisResult = diagnosisResult;
            MammaryGlandDiagnosisResult = mammaryGlandDiagnosisResult;
        }
    }
}
