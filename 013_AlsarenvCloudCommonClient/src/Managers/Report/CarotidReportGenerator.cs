/*
 * Builds the carotid AI part of a report from the shared ReportData. It picks at most one exam per
 * side (left, then right) and fetches that exam's AI images into the report, numbering them across
 * both exams. It then writes the joined description and summary text into the report's element
 * values. SetReportData must be called first, because every other member except IsManualSaveImage
 * reads _reportData. GetDescription and UpdateReportContent later edit the free text when an image
 * is removed or added, renumbering the translated "ImageIndex" labels. ImageLoaded tells listeners
 * whether the AI images are present in the report's image list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    public class CarotidReportGenerator : ICarotidReportGenerator
    {
        private IvCloudClientManager _cloudClientManager;
        private ILocalDataManager _localDataManager;
        /// <summary>
        /// Shared state for every method: exams, cached Images and NewReportInfo element values. It
        /// is null until SetReportData runs.
        /// </summary>
        private ReportData _reportData;

        /// <summary>
        /// Initialize raises this with true once it gets past its empty check. RaiseImageLoaded
        /// raises it with a computed result.
        /// </summary>
        public event EventHandler<bool> ImageLoaded;

        public CarotidReportGenerator()
        {
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
        }

        public void SetReportData(ReportData reportData)
        {
            _reportData = reportData;
        }

        public bool IsManualSaveImage(string fileName)
        {
            // Throws on a null name.
            return fileName.EndsWith(")");
        }

        public void Initialize()
        {
            // With no usable exam, the method returns here without raising ImageLoaded.
            var validExamDatas = FilterExamDatas();
            if (!validExamDatas.Any())
            {
                return;
            }

            List<ImageInfo> images = new List<ImageInfo>();
            List<AIReportDescriptionInfo> aIReportDescriptionInfos = new List<AIReportDescriptionInfo>();

            // Running 1-based image number shared across both exams, so right-side images continue
            // after left-side ones. For example, if three left images are kept, the first right
            // image is number 4.
            int startIndex = 1;
            foreach (var examData in validExamDatas)
            {
                List<int> indexes = new List<int>();
                var aiImages = examData.CarotidInfo.CarotidAIImages;
                for (int i = 0; i < aiImages.Count; i++)
                {
                    var aiImage = aiImages[i];
                    // YShape images are neither fetched, stored nor numbered.
                    if (aiImage.AIImageType == CarotidAIImageType.YShape)
                    {
                        continue;
                    }
                    var imageToken = aiImage.AIImageToken;
                    // A cached image whose name starts with the token is reused, so no download
                    // happens.
                    var existImage = _reportData.Images.FirstOrDefault(a => a.Name.StartsWith(imageToken));
                    if (existImage == null)
                    {
                        var image = _cloudClientManager.Carotid.GetFile(imageToken);
                        // An empty download is skipped before numbering, which keeps the numbers
                        // contiguous.
                        if (image.Length == 0)
                        {
                            continue;
                        }
                        else
                        {
                            existImage = new ImageInfo()
                            {
                                ExamDataId = examData.Id,
                                Name = imageToken,
                                Type = IUS.Common.Interfaces.ImageType.RawImageBase64,
                                ImageBuffer = new IUS.Common.IO.ByteBuffer(image),
                            };

                            // The downloaded bytes are also kept through the local data manager,
                            // tagged with the exam record, exam and token.
                            _localDataManager.Store(new CarotidAIMeasureImage(image, examData.ExamRecordId, examData.Id, imageToken));
                        }
                    }

                    images.Add(existImage);
                    indexes.Add(startIndex);
                    startIndex++;
                    // The cache check uses an exact name match, so an image found by prefix is not
                    // added twice.
                    if (!_reportData.Images.Any(x => x.Name.Equals(existImage.Name)))
                    {
                        _reportData.Images.Add(existImage);
                    }
                }

                // The image numbers collected for this exam are passed so its description can
                // refer to them.
                var aIReportDescription = CarotidAIReportDescriptionBuilder.GetCarotidAIReportDescription(examData.CarotidInfo.CarotidAIMeasureResult, examData.CarotidInfo.CarotidScanType, indexes);
                aIReportDescriptionInfos.Add(aIReportDescription);
            }

            if (aIReportDescriptionInfos.Any())
            {
                this.SetImages(images);
                this.SetDescription(aIReportDescriptionInfos);
            }
            // Raised as true even when some images were skipped for empty downloads.
            this.ImageLoaded?.Invoke(this, true);
        }

        /// <summary>
        /// Computes the loaded flag. It is true when the chosen exams have no AI images at all, or
        /// when every non-YShape token appears in the ReportImages list. It is false when that list
        /// is missing or any token is absent.
        /// </summary>
        public void RaiseImageLoaded()
        {
            var isLoaded = true;
            var validImages = FilterExamDatas().SelectMany(t => t.CarotidInfo.CarotidAIImages);
            if (validImages.Any())
            {
                if (!_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
                {
                    isLoaded = false;
                }
                else
                {
                    var value = _reportData.NewReportInfo.ElementValues[ElementTag.ReportImages] as ImageListElementValue;
                    foreach (var aiImage in validImages)
                    {
                        if (aiImage.AIImageType == CarotidAIImageType.YShape)
                        {
                            continue;
                        }
                        // Uses an exact match on the value, unlike the prefix match Initialize
                        // uses against the image cache.
                        if (!value.Value.Any(x => x.GetValue().Equals(aiImage.AIImageToken)))
                        {
                            isLoaded = false;
                            break;
                        }
                    }
                }
            }
            this.ImageLoaded?.Invoke(this, isLoaded);
        }

        /// <summary>
        /// Removes the label for image index from the text and shifts higher labels down by one.
        /// Writing L(n) for the formatted label, index 2 turns "A L(2) L(3)" into "A L(2)": "L(2) "
        /// is removed, then L(3) is renamed to L(2).
        /// </summary>
        public string GetDescription(int index, string description)
        {
            try
            {
                var newDescription = string.Empty;
                string imageIndex = TranslateHelper.Translate("ImageIndex");
                var imageIndexText = string.Format(imageIndex, index) + " ";
                var currentLines = Regex.Split(description, @"\r\n").ToList();
                var findList = currentLines.FindAll(a => a.Contains(imageIndexText));
                // The trimmed form catches a label at the end of a line with no trailing space. It
                // is used only when no line has the spaced form.
                var findListTrim = currentLines.FindAll(a => a.Contains(imageIndexText.Trim()));
                if (findList.Any())
                {
                    foreach (var old in findList)
                    {
                        int oldIndex = currentLines.IndexOf(old);
                        currentLines[oldIndex] = old.Replace(imageIndexText, "");
                        // Formatting with an empty argument gives the label text without a number.
                        // A line left with no other label referred only to the removed image and
                        // is dropped.
                        if (!currentLines[oldIndex].Contains(string.Format(imageIndex, "")))
                        {
                            currentLines.Remove(currentLines[oldIndex]);
                        }
                    }
                }
                else if (findListTrim.Any())
                {
                    foreach (var old in findListTrim)
                    {
                        int oldIndex = currentLines.IndexOf(old);
                        currentLines[oldIndex] = old.Replace(imageIndexText.Trim(), "");
                        if (!currentLines[oldIndex].Contains(string.Format(imageIndex, "")))
                        {
                            currentLines.Remove(currentLines[oldIndex]);
                        }
                    }
                }

                if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
                {
                    var value = _reportData.NewReportInfo.ElementValues[ElementTag.ReportImages] as ImageListElementValue;
                    if (value.Value.Any())
                    {
                        // Ascending order matters: each step renames only i+1 to i, so labels
                        // already moved down are not touched again. The loop runs up to the
                        // current image count, renaming L(count+1) to L(count).
                        for (int i = index; i <= value.Value.Count(); i++)
                        {
                            var lines = currentLines.FindAll(a => a.Contains(string.Format(imageIndex, i + 1)));
                            if (lines.Any())
                            {
                                foreach (var line in lines)
                                {
                                    int lineIndex = currentLines.IndexOf(line);
                                    currentLines[lineIndex] = line.Replace(string.Format(imageIndex, i + 1), string.Format(imageIndex, i));
                                }
                            }
                        }
                    }
                }

                newDescription = string.Join("\r\n", currentLines);
                return newDescription;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError("GetNewDescription ex:" + ex.ToString());
                return description;
            }
        }

        /// <summary>
        /// Adds the label for image index to the line holding the translated carotid symbol, in the
        /// description and in the summary. Each is updated only if that element exists.
        /// </summary>
        public void UpdateReportContent(int index, string carotidType)
        {
            var carotidSymbol = TranslateHelper.Translate(carotidType);
            if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                UpdateReportContent(ElementTag.ReportDescription, carotidSymbol, index); 
            }
            if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
            {
                UpdateReportContent(ElementTag.ReportSummary, carotidSymbol, index);
            }
        }

        /// <summary>
        /// Handles three cases. Empty text becomes the symbol followed by the label. Text without
        /// the symbol gets a new line with the symbol and label. Otherwise the label is inserted on
        /// the first line holding the symbol.
        /// </summary>
        private void UpdateReportContent(ElementTag tag, string carotidSymbol, int index)
        {
            var elementValue = _reportData.NewReportInfo.ElementValues[tag];
            var description = elementValue.GetValue().ToString();
            try
            {
                string after = " " + string.Format(TranslateHelper.Translate("ImageIndex"), index);
                if (string.IsNullOrWhiteSpace(description))
                {
                    description = description + carotidSymbol + after;
                }
                else if (description.Contains(carotidSymbol))
                {
                    var lines = Regex.Split(description, @"\r\n").ToList();
                    var line = lines.Where(r => r.Contains(carotidSymbol)).FirstOrDefault();
                    int lineIndex = lines.FindIndex(r => r.Contains(carotidSymbol));
                    string before = string.Empty;
                    int startIndex = 0;
                    // Searches downward from index-1 for the nearest lower label and inserts after
                    // it. For example, "S L(1) L(3)" with index 2 becomes "S L(1) L(2) L(3)". If
                    // no lower label is found, or index is 1, startIndex stays 0 and the label
                    // goes at the start of the line.
                    for (int i = index - 1; i > 0; i--)
                    {
                        before = " " + string.Format(TranslateHelper.Translate("ImageIndex"), i);
                        if (lines[lineIndex].Contains(before))
                        {
                            startIndex = lines[lineIndex].IndexOf(before) + before.Length;
                            break;
                        }
                        else if (line.Contains(before.Trim()))
                        {
                            startIndex = lines[lineIndex].IndexOf(before.Trim()) + before.Trim().Length;
                            break;
                        }
                    }
                    lines[lineIndex] = line.Insert(startIndex, after);
                    description = string.Join("\r\n", lines);
                }
                else
                {
                    description = description + " \r\n" + carotidSymbol + after;
                }

                // Notifies listeners of the change. The catch block writes back whatever text was
                // built so far.
                elementValue.SetValueWithValueChanged(description);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError("UpdateReportContent ex:" + ex.ToString());
                elementValue.SetValueWithValueChanged(description);
            }
        }

        /// <summary>
        /// Sorts exams by Index descending and keeps those with AI images. It returns at most one
        /// left exam followed by at most one right exam, and this order sets the image numbering in
        /// Initialize.
        /// </summary>
        private IEnumerable<ExamData> FilterExamDatas()
        {
            List<ExamData> examDatas = new List<ExamData>();
            var orderedExamDatas = _reportData.ExamDatas.OrderByDescending(m => m.Index).Where(m => m.CarotidInfo?.CarotidAIImages != null && m.CarotidInfo.CarotidAIImages.Count > 0);
            var left = GetData(orderedExamDatas, CarotidScanType.Left_Carotid);
            if (left != null)
            {
                examDatas.Add(left);
            }
            var right = GetData(orderedExamDatas, CarotidScanType.Right_Carotid);
            if (right != null)
            {
                examDatas.Add(right);
            }
            return examDatas;
        }

        /// <summary>
        /// Returns the highest-Index exam of the scan type whose plaque count is not None,
        /// otherwise the highest-Index exam of that type. Returns null when there is none.
        /// </summary>
        private ExamData GetData(IEnumerable<ExamData> orderedExamDatas, CarotidScanType scanType)
        {
            var typeList = orderedExamDatas.Where(m => m.CarotidInfo.CarotidScanType == scanType);
            if (typeList.Any())
            {
                var plaqueList = typeList.FirstOrDefault(m => m.CarotidInfo.CarotidAIMeasureResult.PlaqueResult.PlaqueCountType != PlaqueCountType.None);
                return plaqueList ?? typeList.First();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces the whole report image list with values carrying each image's name and buffer.
        /// An existing element is set without a value-changed notification, unlike the text
        /// elements.
        /// </summary>
        private void SetImages(IEnumerable<ImageInfo> images)
        {
            var imageValues = images.Select(i => new FileImageValue(i.Name)
            {
                ImageBuffer = i.ImageBuffer
            });
            if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
            {
                List<FileImageValue> newImages = new List<FileImageValue>();
                foreach (var value in imageValues)
                {
                    newImages.Add(value);
                }

                _reportData.NewReportInfo.ElementValues[ElementTag.ReportImages].SetValue(newImages);
            }
            else
            {
                var newImageList = new ImageListElementValue(imageValues);
                _reportData.NewReportInfo.ElementValues.Add(ElementTag.ReportImages, newImageList);
            }
        }

        private void SetDescription(IEnumerable<AIReportDescriptionInfo> aIReportDescriptionInfos)
        {
            // Texts are joined in exam order (left, then right), one line per exam.
            var descriptionText = string.Join("\r\n", aIReportDescriptionInfos.Select(i => i.Description));
            var summaryText = string.Join("\r\n", aIReportDescriptionInfos.Select(i => i.Summary));
            this.SetReportInfo(ElementTag.ReportDescription, descriptionText);
            this.SetReportInfo(ElementTag.ReportSummary, summaryText);
        }

        /// <summary>
        /// Overwrites an existing text element with change notification, or adds a new text
        /// element.
        /// </summary>
        private void SetReportInfo(ElementTag tag, string insertString)
        {
            if (_reportData.NewReportInfo.ElementValues.ContainsKey(tag))
            {
                _reportData.NewReportInfo.ElementValues[tag].SetValueWithValueChanged(insertString);
            }
            else
            {
                _reportData.NewReportInfo.ElementValues.Add(tag, new TextElementValue(insertString));
            }
        }
    }
}
