/*
 * Reads a ReportInfo from JSON in one of two shapes, and writing does nothing. A token without
 * PatientInfo is deserialized straight into ReportInfo with a fixed set of element-value
 * converters. A token with PatientInfo is a flat record, which CreateReportInfo maps field by
 * field onto ElementTag entries. That mapping looks up the report template through the app-wide
 * IReportTemplateManager, so the manager has to be registered with AppManager before reading.
 * Patient and image values are added only for tags the chosen template uses, and GetGestationAge
 * formats gestational days as translated week and day text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.JsonConverters;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.JsonConverters
{
    public class ReportInfoJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JToken.ReadFrom(reader);

            // Whether PatientInfo is present is the only test that picks the flat-record path; its
            // value is not checked here.
            if (jObject["PatientInfo"] == null)
            {
                // A fresh settings object is built on each call, and its converter list does not
                // include this converter, so these settings do not route the direct path back
                // through ReadJson.
                var settings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    Converters = new List<JsonConverter>
                    {
                        new StringEnumConverter(),
                        new ReportTemplateDocumentJsonConverter(),
                        new ElementValueDictionaryJsonConverter(),
                        new ElementValueJsonConverter(),
                        new DictionaryJsonConverter<MeasureTag, TextElementValue>(),
                        new DictionaryJsonConverter<ElementTag, Dictionary<MeasureTag, TextElementValue>>()
                    }
                };

                return JsonConvert.DeserializeObject<ReportInfo>(jObject.ToString(), settings);
            }

            return CreateReportInfo(jObject);
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(ReportInfo).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// Id, Template, RecordId, ExamId, CreateUserId, CreateTime, UpdateTime,
        /// PerformingPhysician and Title are read unconditionally, before any template check; the
        /// remaining fields are read only when a template tag asks for them.
        /// </summary>
        private ReportInfo CreateReportInfo(JToken jToken)
        {
            var reportInfo = new ReportInfo
            {
                Id = jToken["Id"].ToString(),
            };

            // Templates come from the shared manager, so the result depends on which templates are
            // loaded when deserialization runs.
            var reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();

            var templates = reportTemplateManager.ReportTemplates;

            //use template name to identify similar templates, because their id are different
            var templateName = jToken["Template"].ToString();
            var template = templates.FirstOrDefault(t => t.Name == templateName) ?? reportTemplateManager.DefaultReportTemplate; //set default template for union inspection report
            reportInfo.Template = template;

            reportInfo.ElementValues.Add(ElementTag.RecordId, new TextElementValue(jToken["RecordId"].ToString()));
            reportInfo.ElementValues.Add(ElementTag.ExamId, new TextElementValue(jToken["ExamId"].ToString()));
            reportInfo.ElementValues.Add(ElementTag.CreateUserId, new TextElementValue(jToken["CreateUserId"].ToString()));

            // A time that fails to parse leaves the out value at DateTime.MinValue, which is
            // stored as it is rather than rejected.
            DateTime.TryParse(jToken["CreateTime"].ToString(), out var createTime);
            DateTime.TryParse(jToken["UpdateTime"].ToString(), out var updateTime);

            reportInfo.ElementValues.Add(ElementTag.CreateTime, new DateTimeElementValue(createTime));
            reportInfo.ElementValues.Add(ElementTag.UpdateTime, new DateTimeElementValue(updateTime));
            // Every record read on this path is tagged as a local report, whatever the JSON holds.
            reportInfo.ElementValues.Add(ElementTag.ReportType, new TextElementValue(ReportType.LocalReport.ToString()));
            reportInfo.ElementValues.Add(ElementTag.ReportPhysician, new TextElementValue(jToken["PerformingPhysician"].ToString()));
            reportInfo.ElementValues.Add(ElementTag.HospitalName, new TextElementValue(jToken["Title"].ToString()));

            // The template is still null if no name matches and the manager has no default; the
            // result then carries only the base values added above.
            if (template != null)
            {
                var elementTags = template.GetAllTags();

                // PatientInfo is deserialized once, before the loop. If the result is null, the
                // null-conditional reads below give null id and name, age 0 and an empty gender.
                var patientInfo = JsonConvert.DeserializeObject<PatientInfo>(jToken["PatientInfo"].ToString());

                // Age is the difference between the current calendar year and the birth year, with
                // no month or day adjustment; with no birthday it is 0.
                var patientAge = patientInfo?.Birthday != null ? (DateTime.Now.Year - patientInfo.Birthday.Value.Year) : 0;
                var patientGender = string.Empty;
                if (patientInfo?.IsMale != null)
                {
                    patientGender = patientInfo.IsMale.Value ? "Male" : "Female";
                }

                // Each tag the template uses adds at most one value; the branches are tested in
                // order and the first match wins.
                foreach (var tag in elementTags)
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
                        reportInfo.ElementValues.Add(ElementTag.PatientAge, new TextElementValue(patientAge.ToString()));
                    }
                    else if (tag.Equals(ElementTag.PatientGender))
                    {
                        reportInfo.ElementValues.Add(ElementTag.PatientGender, new TextElementValue(patientGender));
                    }
                    else if (tag.Equals(ElementTag.PatientExamDate))
                    {
                        // The exam date is parsed only when the template asks for it; an
                        // unparsable value becomes DateTime.MinValue, like the create and update
                        // times.
                        DateTime.TryParse(jToken["ExamDate"].ToString(), out var examTime);
                        reportInfo.ElementValues.Add(ElementTag.PatientExamDate, new DateTimeElementValue(examTime));
                    }
                    else if (tag.Equals(ElementTag.PatientLMP))
                    {
                        // A missing LMP falls back to DateTime.MinValue; a present value is
                        // converted to local time first.
                        var tempTime = patientInfo?.PatientObInfo?.LMP?.ToLocalTime() ?? DateTime.MinValue;
                        reportInfo.ElementValues.Add(ElementTag.PatientLMP, new DateTimeElementValue(tempTime));
                    }
                    else if (tag.Equals(ElementTag.PatientGA))
                    {
                        var ga = GetGestationAge(patientInfo?.PatientObInfo);
                        reportInfo.ElementValues.Add(ElementTag.PatientGA, new TextElementValue(ga));
                    }
                    else if (tag.Equals(ElementTag.PatientEDD))
                    {
                        var tempTime = patientInfo?.PatientObInfo?.EstimateDueDate?.ToLocalTime() ?? DateTime.MinValue;
                        reportInfo.ElementValues.Add(ElementTag.PatientEDD, new DateTimeElementValue(tempTime));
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
                        // Any tag not matched above lands here. The Images array is deserialized
                        // again for each such tag, and only the three image tags below add a
                        // value, so any other tag adds nothing.
                        var images = JsonConvert.DeserializeObject<List<ImageInfo>>(jToken["Images"].ToString());
                        if (tag.Equals(ElementTag.ReportImages))
                        {
                            // Local and Remote images are exported together and keep their
                            // ExamDataId; OB graphs and work sheets below carry only the name.
                            var exportImages = images.Where(i => i.Type == ImageType.Local || i.Type == ImageType.Remote);
                            var imageList = exportImages.Select(i => new FileImageValue(i.Name) { ExamDataId = i.ExamDataId }).ToList();
                            reportInfo.ElementValues.Add(ElementTag.ReportImages, new ImageListElementValue(imageList));
                        }

                        if (tag.Equals(ElementTag.ReportOBGraph))
                        {
                            var exportImages = images.Where(i => i.Type == ImageType.Ob);
                            var imageList = exportImages.Select(i => new FileImageValue(i.Name)).ToList();
                            reportInfo.ElementValues.Add(ElementTag.ReportOBGraph, new ImageListElementValue(imageList));
                        }

                        if (tag.Equals(ElementTag.ReportWorkSheet))
                        {
                            var exportImages = images.Where(i => i.Type == ImageType.WorkSheet);
                            var imageList = exportImages.Select(i => new FileImageValue(i.Name)).ToList();
                            reportInfo.ElementValues.Add(ElementTag.ReportWorkSheet, new ImageListElementValue(imageList));
                        }
                    }
                }
            }

            return reportInfo;
        }

        /// <summary>
        /// Turns a day count into text with each unit label passed through TranslateHelper; for
        /// example, 45 days gives week 6 and day 3, which is written as "6", then Week, then "3",
        /// then Day.
        /// </summary>
        private string GetGestationAge(PatientOBInfo patientObInfo)
        {
            var sumDay = patientObInfo?.GestationalAge;

            var patientGA = string.Empty;

            if (sumDay != null)
            {
                var age = (int)sumDay;
                var week = age / 7;
                var day = age % 7;

                // A zero unit is left out: 14 days gives only the week part and 5 days only the
                // day part, while 0 days or a null count leaves the result empty.
                if (week == 0 && day != 0)
                {
                    patientGA = $"{day}{TranslateHelper.Translate("Day")}";
                }
                else if (week != 0 && day == 0)
                {
                    patientGA = $"{week}{TranslateHelper.Translate("Week")}";
                }
                else if (week != 0 && day != 0)
                {
                    patientGA = $"{week}{TranslateHelper.Translate("Week")}{day}{TranslateHelper.Translate("Day")}";
                }
            }

            return patientGA;
        }
    }
}
