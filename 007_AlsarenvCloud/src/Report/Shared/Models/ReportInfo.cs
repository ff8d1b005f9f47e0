/*
 * Holds one report: its template, the per-tag element values, per-fetus measurement values,
 * preview images and quality-control fields, serialized through data contracts. The constructor
 * prepares the collections that the other members index into. Clone deep-copies the template and
 * both value maps. SimuMeasureTagValues fills the four fetus buckets with "{output}" placeholders
 * taken from the template's measure elements so they can be searched.
 */
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class ReportInfo : IFileStorage
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public IReportTemplateDocument Template { get; set; }

        /// <summary>
        /// Measuring tag element simulating data (for search).
        /// </summary>
        [DataMember]
        public Dictionary<ElementTag, Dictionary<MeasureTag, TextElementValue>> MeasureElementValues { get; set; }

        [DataMember]
        public Dictionary<ElementTag, IElementValue> ElementValues { get; set; }

        [DataMember]
        public List<ImageInfo> PreviewImages { get; set; }

        /// <summary>Tag codes of the custom labels of the report (sent as the message's TagCodeList).</summary>
        [DataMember]
        public List<string> CustomTagList { get; set; }

        /// <summary>The organ of the report, mirrored to and from the message's Organ.</summary>
        [DataMember]
        public Alsaren.vCloud.Protocol.Infrastructures.EnumOrgans EnumOrgansMirror { get; set; }

        /// <summary>Quality-control state and type of the report (the protocol's QualifiedState / QualityType as int).</summary>
        [DataMember]
        public int QualifiedState { get; set; }

        [DataMember]
        public int QualityType { get; set; }

        /// <summary>
        /// Every new report gets a fresh Guid Id. Copy paths such as Clone and the consultation
        /// wrapper overwrite it afterwards.
        /// </summary>
        public ReportInfo()
        {
            Id = Guid.NewGuid().ToString();
            ElementValues = new Dictionary<ElementTag, IElementValue>();
            // The four fetus buckets are created up front because SimuMeasureTagValues indexes
            // each one directly and would throw KeyNotFoundException if a bucket were missing.
            MeasureElementValues = new Dictionary<ElementTag, Dictionary<MeasureTag, TextElementValue>>
            { { ElementTag.FetusA, new Dictionary<MeasureTag, TextElementValue>() },
                { ElementTag.FetusB, new Dictionary<MeasureTag, TextElementValue>() },
                { ElementTag.FetusC, new Dictionary<MeasureTag, TextElementValue>() },
                { ElementTag.FetusD, new Dictionary<MeasureTag, TextElementValue>() }, };
            PreviewImages = new List<ImageInfo>();
        }

        /// <summary>
        /// Gathers file images from two places: values that are a FileImageValue themselves, and
        /// FileImageValue entries inside any ImageListElementValue. For example, one single image
        /// plus a list holding two file images yields three results. Entries of other image types
        /// inside lists are skipped.
        /// </summary>
        public IEnumerable<FileImageValue> GetAllFileImageValues()
        {
            var fileImageValueList = ElementValues.Values.OfType<FileImageValue>().ToList();
            var imageList = ElementValues.Values.OfType<ImageListElementValue>();
            var imageValues = imageList.SelectMany(v => v.Value).OfType<FileImageValue>();
            fileImageValueList.AddRange(imageValues);

            return fileImageValueList;
        }

        /// <summary>
        /// Only Id, Template, ElementValues and MeasureElementValues are carried over.
        /// PreviewImages, CustomTagList, EnumOrgansMirror, QualifiedState and QualityType keep the
        /// values a new ReportInfo starts with.
        /// </summary>
        public ReportInfo Clone()
        {
            var newInfo = new ReportInfo();
            newInfo.Id = Id;
            // The cast throws InvalidCastException if Template is some other
            // IReportTemplateDocument implementation.
            if (Template != null)
            { newInfo.Template = ((ReportTemplateDocument)Template).Clone(); }
            foreach (var item in ElementValues)
            {
                newInfo.ElementValues.Add(item.Key, item.Value.Clone());
            }

            // This replaces the four empty buckets made by the constructor with copies of this
            // report's buckets, keeping the same fetus keys.
            newInfo.MeasureElementValues = MeasureElementValues.ToDictionary(x => x.Key, x => Clone(x, x.Value));

            return newInfo;
        }

        private static Dictionary<MeasureTag, TextElementValue> Clone(KeyValuePair<ElementTag, Dictionary<MeasureTag, TextElementValue>> pair, Dictionary<MeasureTag, TextElementValue> value)
        {
            // Each text value is cloned and cast back. The cast requires that
            // TextElementValue.Clone returns a TextElementValue.
            return value.ToDictionary(x => x.Key, y => (TextElementValue)y.Value.Clone());
        }

        /// <summary>
        /// Fill simulating data for all measuring tag element for searching.
        /// </summary>
        public void SimuMeasureTagValues()
        {
            // For each measure element, a placeholder of its output name in braces is built, for
            // example "{BPD}". The same placeholder instance is stored under all four fetus tags,
            // so all buckets share one object per measure tag. Any earlier value for that tag is
            // overwritten.
            var textElements = ReportTemplateDocumentHelper.GetTemplateMeasureElements(Template);
            foreach (var item in textElements)
            {
                var simuValue = new TextElementValue("{" + item.MeasureTag.Output + "}");
                MeasureElementValues[ElementTag.FetusA][item.MeasureTag] = simuValue;
                MeasureElementValues[ElementTag.FetusB][item.MeasureTag] = simuValue;
                MeasureElementValues[ElementTag.FetusC][item.MeasureTag] = simuValue;
                MeasureElementValues[ElementTag.FetusD][item.MeasureTag] = simuValue;
                
                // The template element itself is restyled: a fixed font color, and italic replaces
                // any previous font styles.
                item.FontColor = new RTColor(255, 128, 128, 128);
                item.FontStyles.Clear();
                item.FontStyles.Add(RTFontStyle.Italic);
            }
        }
    }
}
