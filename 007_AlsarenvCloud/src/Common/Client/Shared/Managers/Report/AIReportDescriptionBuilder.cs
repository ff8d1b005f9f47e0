/*
 * Builds the AI-generated text for one ultrasound image. It flattens every detected object from
 * all organ results and turns each object that has descriptions into a summary line and a
 * description line, then joins them under a translated image-index heading. The label picks the
 * text. BI-RADS 3 to 5 and lipoma use a custom format only when a non-zero lesion size is found,
 * and BI-RADS 2 also needs an anechoic echo pattern. Otherwise each uses a fixed translated key.
 * GetLesionDescription stores the pixel length in a static field, and ConvertPxTocm reads it
 * there, so size text depends on the most recent call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    public static class AIReportDescriptionBuilder
    {
        /// <summary>
        /// Centimetres per pixel for the image being described. GetLesionDescription sets it before
        /// any size conversion, and ConvertPxTocm multiplies by it.
        /// </summary>
        private static double _imagePixelLength;

        /// <summary>
        /// Returns the full text and the summary text, each prefixed by the same image-index
        /// heading. When AIDiagResult is null, both are just that heading.
        /// </summary>
        public static AIReportDescriptionInfo GetLesionDescription(AIDiagResultInfo aiDiagResultInfo, int index, double pixelLength)
        {
            _imagePixelLength = pixelLength;
            List<string> summaryDescriptions = new List<string>();
            List<string> descriptions = new List<string>();

            string reportDescription = string.Format(TranslateHelper.Translate("ImageIndex"), index);
            if (aiDiagResultInfo.AIDiagResult != null)
            {
                var detectedObjects = aiDiagResultInfo.AIDiagResult.OrganDiagResults.SelectMany(r => r.DetectedObjects)
                    .ToList();
                int i = 1;
                // Only objects with at least one description count here. Objects whose
                // Descriptions is null are not counted, and the loop below skips them.
                int totalDescriptionObjectCount = detectedObjects.Count(a => a.Descriptions != null && a.Descriptions.Count() > 0);
                foreach (DetectedObjectInfo detectedObjectInfo in detectedObjects)
                {
                    // This skips a null or empty list. Skipped objects do not advance i,
                    // so the numbers shown stay consecutive.
                    if (detectedObjectInfo.Descriptions == null || detectedObjectInfo.Descriptions.Count() == 0)
                        continue;
                    // The title defaults to a single space. An "ImageSign n" prefix is added only
                    // when more than one object has descriptions and the object's label is above
                    // zero. For example, with two described objects labelled BIRads2 and BIRads4A,
                    // the lines start with sign 1 and sign 2.
                    string title = " ";
                    if (totalDescriptionObjectCount > 1 && detectedObjects.Count > 1)
                    {
                        if (detectedObjectInfo.Label > 0)
                        {
                            title = string.Format(TranslateHelper.Translate("ImageSign"), i) + " ";
                        }
                    }

                    // GetSummary returns a translation key, so the translation happens here.
                    // GetDescription returns text that is already translated.
                    summaryDescriptions.Add(title + TranslateHelper.Translate(GetSummary(detectedObjectInfo.Label)));
                    descriptions.Add(title + GetDescription(detectedObjectInfo));
                    // The counter advances for every described object, including one that got no
                    // sign, so the sign numbers follow each object's position among the described
                    // objects.
                    ++i;
                }
            }

            string summaryDescription = string.Join(" ", summaryDescriptions);
            string description = string.Join(" ", descriptions);
            // The first argument is the full description and the second is the summary. Both are
            // joined with single spaces after the heading.
            var aiReportDescriptionInfo = new AIReportDescriptionInfo(reportDescription + description, reportDescription + summaryDescription);
            return aiReportDescriptionInfo;
        }

        /// <summary>
        /// Maps a label to its summary translation key. Any label not listed gives an empty string.
        /// </summary>
        private static string GetSummary(AILabelEnum aILabelEnum)
        {
            switch (aILabelEnum)
            {
                case AILabelEnum.BIRads1:
                    return "BIRADS1SummaryKey";
                case AILabelEnum.Lipomyoma:
                    return "LipomaSummaryKey";
                case AILabelEnum.BIRads2:
                    return "BIRADS2SummaryKey";
                case AILabelEnum.BIRads3:
                    return "BIRADS3SummaryKey";
                case AILabelEnum.BIRads4A:
                    return "BIRADS4ASummaryKey";
                case AILabelEnum.BIRads4B:
                    return "BIRADS4BSummaryKey";
                case AILabelEnum.BIRads4C:
                    return "BIRADS4CSummaryKey";
                case AILabelEnum.BIRads5:
                    return "BIRADS5SummaryKey";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Sends each label to its own text builder. Lipoma is handled inline: it uses the size
        /// format unless no size is available or the size rounds to "0X0cm".
        /// </summary>
        private static string GetDescription(DetectedObjectInfo detectedObjectInfo)
        {
            switch (detectedObjectInfo.Label)
            {
                case AILabelEnum.BIRads1:
                    return TranslateHelper.Translate("BIRADS1DescriptionKey");
                case AILabelEnum.Lipomyoma:
                    var lipomaSizeDescription = GetLesionSizeDescription(detectedObjectInfo);
                    if (lipomaSizeDescription==null || lipomaSizeDescription.Item1 == "0X0cm")
                    {
                        return TranslateHelper.Translate("LipomaDescriptionKey");
                    }
                    else
                    {
                        return string.Format(TranslateHelper.Translate("CustomLipomaDescriptionFormat"),
                            lipomaSizeDescription.Item1);
                    }
                case AILabelEnum.BIRads2:
                    return GetBIRads2Description(detectedObjectInfo);
                case AILabelEnum.BIRads3:
                    return GetBIRads3Description(detectedObjectInfo);
                case AILabelEnum.BIRads4A:
                    return GetBIRads4ADescription(detectedObjectInfo);
                case AILabelEnum.BIRads4B:
                    return GetBIRads4BDescription(detectedObjectInfo);
                case AILabelEnum.BIRads4C:
                    return GetBIRads4CDescription(detectedObjectInfo);
                case AILabelEnum.BIRads5:
                    return GetBIRads5Description(detectedObjectInfo);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The custom BI-RADS 2 text needs both an "Anechoic" echo pattern and a non-zero size. It
        /// fills the size, the ratio marker, and the translated shape and orientation.
        /// </summary>
        private static string GetBIRads2Description(DetectedObjectInfo detectedObjectInfo)
        {
            var echoPatternDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.EchoPattern);
            var lesionSizeDescription = GetLesionSizeDescription(detectedObjectInfo);
            if (echoPatternDescription == "Anechoic" && lesionSizeDescription!=null &&
                lesionSizeDescription.Item1 != "0X0cm")
            {
                var shapeDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Shape);
                var orientationDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
                return string.Format(TranslateHelper.Translate("CustomBIRADS2DescriptionFormat"), lesionSizeDescription.Item1, lesionSizeDescription.Item2, TranslateHelper.Translate(shapeDescription), TranslateHelper.Translate(orientationDescription));
            }

            return TranslateHelper.Translate("BIRADS2DescriptionKey");
        }

        /// <summary>
        /// Custom text needs an "Oval" or "Round" shape plus either an "AbruptInterface" boundary
        /// or "Macrocalcifications". Then "Parallel" with "&lt;1" gives the first format, only one
        /// of them gives the second format, and neither falls back to the fixed key.
        /// </summary>
        private static string GetBIRads3Description(DetectedObjectInfo detectedObjectInfo)
        {
            var lesionSizeDescription = GetLesionSizeDescription(detectedObjectInfo);
            if (lesionSizeDescription==null || lesionSizeDescription.Item1 == "0X0cm")
            {
                return TranslateHelper.Translate("BIRADS3DescriptionKey");
            }
            else
            {
                var shapeDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Shape);
                var orientationDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
                var calcificationDescription =
                    GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Calcification);
                var lesionBoundaryDescription =
                    GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.LesionBoundary);
                if ((shapeDescription == "Oval" || shapeDescription=="Round") &&
                    (lesionBoundaryDescription == "AbruptInterface" ||
                     calcificationDescription == "Macrocalcifications"))
                {
                    if (orientationDescription == "Parallel" && lesionSizeDescription.Item2 == "<1")
                    {
                        return string.Format(TranslateHelper.Translate("CustomBIRADS3DescriptionFormat"),
                            lesionSizeDescription.Item1, lesionSizeDescription.Item2, TranslateHelper.Translate(shapeDescription));
                    }
                    else if (lesionSizeDescription.Item2 == "<1" || orientationDescription == "Parallel")
                    {
                        return string.Format(TranslateHelper.Translate("CustomBIRADS3DescriptionFormat1"),
                            lesionSizeDescription.Item1, lesionSizeDescription.Item2, TranslateHelper.Translate(shapeDescription));
                    }
                }

                return TranslateHelper.Translate("BIRADS3DescriptionKey");
            }
        }

        /// <summary>
        /// Any one of an irregular shape, an echogenic halo or a non-circumscribed margin is enough
        /// for the custom 4A text. That text includes the size, ratio, shape, orientation, boundary
        /// and margin.
        /// </summary>
        private static string GetBIRads4ADescription(DetectedObjectInfo detectedObjectInfo)
        {
            var lesionSizeDescription = GetLesionSizeDescription(detectedObjectInfo);
            if (lesionSizeDescription==null || lesionSizeDescription.Item1 == "0X0cm")
            {
                return TranslateHelper.Translate("BIRADS4ADescriptionKey");
            }
            else
            {
                var shapeDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Shape);
                var orientationDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
                var lesionBoundaryDescription =
                    GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.LesionBoundary);
                var marginDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Margin);
                if (shapeDescription == "Irregular" || lesionBoundaryDescription == "EchogenicHalo" ||
                    marginDescription == "NonCircumscribed")
                {
                    return string.Format(TranslateHelper.Translate("CustomBIRADS4ADescriptionFormat"), lesionSizeDescription.Item1, lesionSizeDescription.Item2, TranslateHelper.Translate(shapeDescription), TranslateHelper.Translate(orientationDescription), TranslateHelper.Translate(lesionBoundaryDescription), TranslateHelper.Translate(marginDescription));
                }

                return TranslateHelper.Translate("BIRADS4ADescriptionKey");
            }
        }

        /// <summary>
        /// Custom 4B text needs any two of irregular shape, echogenic halo and non-circumscribed
        /// margin. Either a "NonParallel" orientation or "CalcificationsInMass" alone is also
        /// enough.
        /// </summary>
        private static string GetBIRads4BDescription(DetectedObjectInfo detectedObjectInfo)
        {
            var lesionSizeDescription = GetLesionSizeDescription(detectedObjectInfo);
            if (lesionSizeDescription==null || lesionSizeDescription.Item1 == "0X0cm")
            {
                return TranslateHelper.Translate("BIRADS4BDescriptionKey");
            }
            else
            {
                var shapeDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Shape);
                var orientationDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
                var lesionBoundaryDescription =
                    GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.LesionBoundary);
                var marginDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Margin);
                var calcificationDescription =
                    GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Calcification);
                // The calcification value takes part in the choice, but it is not one of the
                // format arguments below.
                if ((shapeDescription == "Irregular" && lesionBoundaryDescription == "EchogenicHalo") ||
                    (marginDescription == "NonCircumscribed" && lesionBoundaryDescription == "EchogenicHalo") ||
                    (marginDescription == "NonCircumscribed" && shapeDescription == "Irregular") ||
                    orientationDescription == "NonParallel" || calcificationDescription == "CalcificationsInMass")
                {
                    return string.Format(TranslateHelper.Translate("CustomBIRADS4BDescriptionFormat"), lesionSizeDescription.Item1, lesionSizeDescription.Item2, TranslateHelper.Translate(shapeDescription), TranslateHelper.Translate(orientationDescription), TranslateHelper.Translate(lesionBoundaryDescription), TranslateHelper.Translate(marginDescription));
                }

                return TranslateHelper.Translate("BIRADS4BDescriptionKey");
            }
        }

        /// <summary>
        /// Uses the same trigger as 4A, but the custom 4C text only gets the size, the ratio marker
        /// and the translated orientation.
        /// </summary>
        private static string GetBIRads4CDescription(DetectedObjectInfo detectedObjectInfo)
        {
            var lesionSizeDescription = GetLesionSizeDescription(detectedObjectInfo);
            if (lesionSizeDescription==null ||  lesionSizeDescription.Item1 == "0X0cm")
            {
                return TranslateHelper.Translate("BIRADS4CDescriptionKey");
            }
            else
            {
                var shapeDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Shape);
                var orientationDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Orientation);
                var lesionBoundaryDescription =
                    GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.LesionBoundary);
                var marginDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Margin);
                var calcificationDescription =
                    GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Calcification);
                if (shapeDescription == "Irregular" || lesionBoundaryDescription == "EchogenicHalo" ||
                    marginDescription == "NonCircumscribed")
                {
                    return string.Format(TranslateHelper.Translate("CustomBIRADS4CDescriptionFormat"),
                        lesionSizeDescription.Item1, lesionSizeDescription.Item2, TranslateHelper.Translate(orientationDescription));
                }

                return TranslateHelper.Translate("BIRADS4CDescriptionKey");
            }
        }

        /// <summary>
        /// The custom BI-RADS 5 text needs all three together: the vertical side longer than the
        /// horizontal ("&gt;1"), an echogenic halo and a non-circumscribed margin.
        /// </summary>
        private static string GetBIRads5Description(DetectedObjectInfo detectedObjectInfo)
        {
            var lesionSizeDescription = GetLesionSizeDescription(detectedObjectInfo);
            if (lesionSizeDescription==null || lesionSizeDescription.Item1 == "0X0cm")
            {
                return TranslateHelper.Translate("BIRADS5DescriptionKey");
            }
            else
            {
                var lesionBoundaryDescription =
                    GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.LesionBoundary);
                var marginDescription = GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Margin);
                var calcificationDescription =
                    GetDescriptionValue(detectedObjectInfo, EnumDescriptionType.Calcification);
                if (lesionSizeDescription.Item2 == ">1" && lesionBoundaryDescription == "EchogenicHalo" &&
                    marginDescription == "NonCircumscribed")
                {
                    return string.Format(TranslateHelper.Translate("CustomBIRADS5DescriptionFormat"), lesionSizeDescription.Item1, lesionSizeDescription.Item2);

                }

                return TranslateHelper.Translate("BIRADS5DescriptionKey");
            }
        }

        /// <summary>
        /// Parses the first LesionSize description as JSON into pixel lengths. It returns null when
        /// that entry is missing or empty. Otherwise it returns a size string and a ratio marker
        /// that compares the vertical length with the horizontal length.
        /// </summary>
        private static Tuple<string, string> GetLesionSizeDescription(DetectedObjectInfo detectedObjectInfo)
        {
            var lesionSizeDescription = detectedObjectInfo.Descriptions.FirstOrDefault(d =>
                d.DescriptionType == EnumDescriptionType.LesionSize);
            if (lesionSizeDescription == null || string.IsNullOrEmpty(lesionSizeDescription.Description))
            {
                return null;
            }
            else
            {
                var aiLesionSizeInfo =
                    JsonConvert.DeserializeObject<AILesionSizeInfo>(lesionSizeDescription.Description);
                var cmHorizontalLength = ConvertPxTocm(aiLesionSizeInfo.HorizontalLengthInPixel);
                var cmVerticalLength = ConvertPxTocm(aiLesionSizeInfo.VerticalLengthInPixel);
                // "0X0cm" appears only when both sides round to zero, and the builders treat that
                // as having no size. For example, 100 px by 50 px at 0.01 cm/px gives "1cm x
                // 0.5cm".
                string size = cmHorizontalLength == 0 && cmVerticalLength == 0 ? "0X0cm" : $"{cmHorizontalLength}cm x {cmVerticalLength}cm";
                string number = "=1";
                // In that example the vertical 0.5 is less than the horizontal 1, so the marker is
                // "<1". Equal rounded lengths keep "=1".
                if (cmVerticalLength > cmHorizontalLength)
                {
                    number = ">1";
                }
                else if(cmVerticalLength < cmHorizontalLength)
                {
                    number = "<1";
                }

                return new Tuple<string, string>(size, number);
            }
        }

        /// <summary>
        /// Rounds to two decimals, so 123 px at 0.0105 cm/px gives 1.29 cm.
        /// </summary>
        private static double ConvertPxTocm(double pxValue)
        {
            return Math.Round(pxValue * _imagePixelLength, 2);
        }

        /// <summary>
        /// Takes the first description of the given type. It returns an empty string when there is
        /// none, so every string comparison in the builders fails for missing attributes.
        /// </summary>
        private static string GetDescriptionValue(DetectedObjectInfo detectedObjectInfo,
            EnumDescriptionType descriptionType)
        {
            var lesionDescription =
                detectedObjectInfo.Descriptions.FirstOrDefault(d => d.DescriptionType == descriptionType);
            return lesionDescription == null ? string.Empty : lesionDescription.Description;
        }
    }
}
