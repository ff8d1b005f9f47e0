/*
 * Turns report JSON into a ReportInfo and accepts two shapes. ReadJson loads the whole token
 * first. JSON without a PatientInfo property is deserialized directly as ReportInfo using the
 * shared element-value converters. JSON with PatientInfo is a flat record, which CreateReportInfo
 * maps field by field into ElementValues entries. That mapping finds the named template through
 * the report template manager held by AppManager, and fills patient, date, image and text entries
 * only for tags the chosen template contains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.JsonConverters;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.JsonConverters
{
    public class ReportInfoJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
        }

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            // The token is buffered so its shape can be checked before a path is chosen; the
            // reader is consumed either way, so both branches work from jo.
            var jo = JToken.ReadFrom(reader);
            if (jo["PatientInfo"] == null)
            {
                // This settings list does not contain ReportInfoJsonConverter, so the nested
                // DeserializeObject call below does not pick this converter up from the settings
                // and come back into ReadJson.
                var jsonSettings = new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    Converters = new List<JsonConverter>()
                    {
                        new StringEnumConverter(),
                        new ReportTemplateDocumentJsonConverter(),
                        new ElementValueDictionaryJsonConverter(),
                        new ElementValueJsonConverter(),
                        new DictionaryJsonConverter<MeasureTag, TextElementValue>(),
                        new DictionaryJsonConverter<ElementTag, Dictionary<MeasureTag, TextElementValue>>()
                    }
                };
                return JsonConvert.DeserializeObject<ReportInfo>(jo.ToString(), jsonSettings);
            }
            return CreateReportInfo(jo);
        }

        /// <summary>
        /// Matches ReportInfo and any type derived from it.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return typeof(ReportInfo).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// Every property read here with ToString must exist in the JSON: a missing one gives a
        /// null token and a NullReferenceException, which ReportInfoSerializer catches and turns
        /// into a null result. The entries up to HospitalName are added in every case; the rest
        /// depend on the template.
        /// </summary>
        private ReportInfo CreateReportInfo(JToken jToken)
        {
            var reportInfo = new ReportInfo()
            {
                Id = jToken["Id"].ToString(),
            };

            var rptTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            var reportTemplates = rptTemplateManager.ReportTemplates;
            var templateName = jToken["Template"].ToString();
            // Template names must match exactly. An unknown name falls back to the manager's
            // default, and if that is also null the tag loop below is skipped.
            var reportTemplate = reportTemplates.FirstOrDefault(t => t.Name == templateName) ?? rptTemplateManager.DefaultReportTemplate;
            reportInfo.Template = reportTemplate;

            reportInfo.ElementValues.Add(ElementTag.RecordId, new TextElementValue(jToken["RecordId"].ToString()));
            reportInfo.ElementValues.Add(ElementTag.ExamId, new TextElementValue(jToken["ExamId"].ToString()));
            reportInfo.ElementValues.Add(ElementTag.CreateUserId, new TextElementValue(jToken["CreateUserId"].ToString()));
            // An unparsable or empty date string leaves the out value at DateTime.MinValue instead
            // of failing, so CreateTime and UpdateTime are still added.
            DateTime.TryParse(jToken["CreateTime"].ToString(), out var createTime);
            DateTime.TryParse(jToken["UpdateTime"].ToString(), out var updateTime);
            reportInfo.ElementValues.Add(ElementTag.CreateTime, new DateTimeElementValue(createTime));
            reportInfo.ElementValues.Add(ElementTag.UpdateTime, new DateTimeElementValue(updateTime));
            // Reports rebuilt from this flat shape are marked LocalReport whatever the JSON holds.
            reportInfo.ElementValues.Add(ElementTag.ReportType, new TextElementValue(ReportType.LocalReport.ToString()));
            reportInfo.ElementValues.Add(ElementTag.ReportPhysician, new TextElementValue(jToken["PerformingPhysician"].ToString()));
            reportInfo.ElementValues.Add(ElementTag.HospitalName, new TextElementValue(jToken["Title"].ToString()));

            if (reportTemplate != null)
            {
                var tags = reportTemplate.GetAllTags();
                // PatientInfo is deserialized without custom converters. If this yields null, the
                // ?. accesses below fall back to empty, zero or DateTime.MinValue values.
                var patientInfo = JsonConvert.DeserializeObject<PatientInfo>(jToken["PatientInfo"].ToString());
                // Age counts completed years: born 2000-12-31 and converted in 2024 gives 23. A
                // missing birthday gives 0.
                int age = patientInfo?.Birthday == null ? 0 : NewReportManager.GetAge(patientInfo.Birthday.Value);
                // Gender stays empty when there is no patient or IsMale is null; otherwise it is
                // the untranslated text Male or Female.
                string gender = string.Empty;
                if (patientInfo != null)
                {
                    if (patientInfo.IsMale != null)
                    {
                        gender = patientInfo.IsMale.Value ? "Male" : "Female";
                    }
                }
                // Only tags the template uses get an entry, so a template without PatientLMP, for
                // example, never reads or stores that value.
                foreach (var tag in tags)
                {
                    if (tag.Equals(ElementTag.PatientId))
                    {
                        reportInfo.ElementValues.Add(ElementTag.PatientId, new TextElementValue(patientInfo?.PatientId));
                    }
                    else if (tag.Equals(ElementTag.PatientName))
                    {
                        reportInfo.ElementValues.Add(ElementTag.PatientName, new TextElementValue(patientInfo?.PatientName));
                    }
                    else if (tag.Equals(ElementTag.PatientAge))
                    {
                        reportInfo.ElementValues.Add(ElementTag.PatientAge, new TextElementValue(age.ToString()));
                    }
                    else if (tag.Equals(ElementTag.PatientGender))
                    {
                        reportInfo.ElementValues.Add(ElementTag.PatientGender, new TextElementValue(gender));
                    }
                    else if (tag.Equals(ElementTag.PatientExamDate))
                    {
                        // ExamDate is read only when the template has this tag; as with
                        // CreateTime, a bad value gives DateTime.MinValue.
                        DateTime.TryParse(jToken["ExamDate"].ToString(), out var examDate);
                        reportInfo.ElementValues.Add(ElementTag.PatientExamDate, new DateTimeElementValue(examDate));
                    }
                    else if (tag.Equals(ElementTag.PatientLMP))
                    {
                        // LMP is converted to local time; with no OB info or no LMP the entry
                        // holds DateTime.MinValue.
                        var lmp = patientInfo?.PatientObInfo?.LMP?.ToLocalTime() ?? DateTime.MinValue;
                        reportInfo.ElementValues.Add(ElementTag.PatientLMP, new DateTimeElementValue(lmp));
                    }
                    else if (tag.Equals(ElementTag.PatientGA))
                    {
                        // Empty when there is no OB info or no gestational age.
                        var value = GetGestationAge(patientInfo?.PatientObInfo);
                        reportInfo.ElementValues.Add(ElementTag.PatientGA, new TextElementValue(value));
                    }
                    else if (tag.Equals(ElementTag.PatientEDD))
                    {
                        var edd = patientInfo?.PatientObInfo?.EstimateDueDate?.ToLocalTime() ?? DateTime.MinValue;
                        reportInfo.ElementValues.Add(ElementTag.PatientEDD, new DateTimeElementValue(edd));
                    }
                    else if (tag.Equals(ElementTag.PatientPerfPhysician))
                    {
                        reportInfo.ElementValues.Add(ElementTag.PatientPerfPhysician, new TextElementValue(jToken["PerformingPhysician"].ToString()));
                    }
                    else if (tag.Equals(ElementTag.ReportDescription))
                    {
                        reportInfo.ElementValues.Add(ElementTag.ReportDescription, new TextElementValue(jToken["Descriptions"].ToString()));
                    }
                    else if (tag.Equals(ElementTag.ReportSummary))
                    {
                        reportInfo.ElementValues.Add(ElementTag.ReportSummary, new TextElementValue(jToken["Summaries"].ToString()));
                    }
                    else
                    {
                        // Every tag that falls through to this branch, including tags none of the
                        // checks below match, deserializes Images again. Images must therefore be
                        // present for any template that has such a tag. Each check below takes a
                        // different subset, and a tag matching none of them adds nothing.
                        var imageList = JsonConvert.DeserializeObject<List<ImageInfo>>(jToken["Images"].ToString());
                        if (tag.Equals(ElementTag.ReportImages))
                        {
                            // Exam images and exam videos share the ReportImages list and keep
                            // their ExamDataId; the OB chart and worksheet lists below carry only
                            // the name.
                            var fileImageValues = imageList
                                .Where(i => i.Type == ImageType.ExamImage || i.Type == ImageType.ExamVideo)
                                .Select(i => new FileImageValue(i.Name) { ExamDataId = i.ExamDataId })
                                .ToList();
                            reportInfo.ElementValues.Add(ElementTag.ReportImages, new ImageListElementValue(fileImageValues));
                        }
                        if (tag.Equals(ElementTag.ReportOBGraph))
                        {
                            var fileImageValues = imageList
                                .Where(i => i.Type == ImageType.OBChart)
                                .Select(i => new FileImageValue(i.Name))
                                .ToList();
                            reportInfo.ElementValues.Add(ElementTag.ReportOBGraph, new ImageListElementValue(fileImageValues));
                        }
                        if (tag.Equals(ElementTag.ReportWorkSheet))
                        {
                            var fileImageValues = imageList
                                .Where(i => i.Type == ImageType.WorkSheet)
                                .Select(i => new FileImageValue(i.Name))
                                .ToList();
                            reportInfo.ElementValues.Add(ElementTag.ReportWorkSheet, new ImageListElementValue(fileImageValues));
                        }
                        if (tag.Equals(ElementTag.ReportNormalValueTips))
                        {
                            // This is the only case in the branch that reads a text field rather
                            // than the image list.
                            reportInfo.ElementValues.Add(ElementTag.ReportNormalValueTips, new TextElementValue(jToken["ReportNormalValueTips"].ToString()));
                        }
                    }
                }
            }
            return reportInfo;
        }

        /// <summary>
        /// Treats GestationalAge as a day count and splits it into whole weeks and leftover days.
        /// For example, 45 gives week 6 and day 3, and the text is 6, translated Week, 3,
        /// translated Day. 14 gives only the week part, 5 gives only the day part, and 0 or null
        /// gives an empty string.
        /// </summary>
        private string GetGestationAge(PatientOBInfo? patientObInfo)
        {
            int? ga = patientObInfo?.GestationalAge;
            string gestationAge = string.Empty;
            if (ga != null)
            {
                var week = ga.Value / 7;
                var day = ga.Value % 7;
                if (week == 0 && day != 0)
                {
                    gestationAge = $"{day}{TranslateHelper.Translate("Day")}";
                }
                else if (week != 0 && day == 0)
                {
                    gestationAge = $"{week}{TranslateHelper.Translate("Week")}";
                }
                else if (week != 0 && day != 0)
                {
                    gestationAge = $"{week}{TranslateHelper.Translate("Week")}{day}{TranslateHelper.Translate("Day")}";
                }
            }

            return gestationAge;
        }
    }
}
