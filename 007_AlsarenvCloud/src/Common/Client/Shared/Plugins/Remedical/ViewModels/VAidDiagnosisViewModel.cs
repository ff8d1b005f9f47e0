/*
 * Turns AI detection results for one image into a list of text entries, one per detected object,
 * and shows or hides the panel. Showing depends on both the account's AI diagnosis right and the
 * "AIDiagnosis" system setting, which are read once at construction. Each entry joins a translated
 * shape, an echo pattern, and a size line with aspect ratio, with pixel lengths converted by the
 * caller's length per pixel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class VAidDiagnosisViewModel : ViewModel
    {
        private readonly INewReportManager _reportManager;
        private bool _showAIDiagnosis;
        private int _imageIndex;

        public ObservableCollection<AIDiagnosisDescriptionViewModel> AIDiagnosises { get; private set; }

        /// <summary>
        /// Filled lazily by GetInstance; the public constructor can still create separate
        /// instances.
        /// </summary>
        private static VAidDiagnosisViewModel _instance;

        /// <summary>The one AI diagnosis panel shared by the display pages, made on first use.</summary>
        public static VAidDiagnosisViewModel GetInstance()
        {
            return _instance ?? (_instance = new VAidDiagnosisViewModel());
        }

        public VAidDiagnosisViewModel()
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();

            _reportManager = AppManager.Instance.GetManager<INewReportManager>();
            AIDiagnosises = new ObservableCollection<AIDiagnosisDescriptionViewModel>();
            var aidiagnosisConfig = systemManager.GetValue<bool>("AIDiagnosis", false);
            // Both values are captured here, so later account or setting changes are not seen by
            // this instance.
            _showAIDiagnosis = accountManager.HasAIDiagnosis & aidiagnosisConfig;
        }

        public void UpdateDescription(Dictionary<int, DetectedObjectInfo> dicDescription, double lenghPerPixel)
        {
            // Cleared first so entries from a previous image never remain, even when the panel
            // ends up hidden.
            AIDiagnosises.Clear();
            if (dicDescription != null && dicDescription.Count > 0)
            {
                // With results present, visibility follows the permission flag; null or empty
                // input always hides the panel.
                IsVisible = _showAIDiagnosis;
                foreach (var item in dicDescription)
                {
                    var detectedObjectInfo = item.Value;
                    string descriptionText = string.Empty;
                    // Only the first description of each type is used, and a missing part is
                    // skipped, so without a shape the text begins with a line break.
                    var shape = detectedObjectInfo.Descriptions.FirstOrDefault(d => d.DescriptionType == EnumDescriptionType.Shape);
                    if (shape != null)
                    {
                        descriptionText = GetDescriptionFirstLetterUpper(shape.Description);
                    }
                    var echoPattern = detectedObjectInfo.Descriptions.FirstOrDefault(d => d.DescriptionType == EnumDescriptionType.EchoPattern);
                    if (echoPattern != null)
                    {
                        descriptionText += "\r\n" + TranslateHelper.Translate(echoPattern.Description);
                    }
                    var lesionSize = detectedObjectInfo.Descriptions.FirstOrDefault(d => d.DescriptionType == EnumDescriptionType.LesionSize);
                    if (lesionSize != null && !string.IsNullOrEmpty(lesionSize.Description))
                    {
                        // The lesion size description carries JSON for AILesionSizeInfo; malformed
                        // JSON makes the deserializer throw.
                        var lesionInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<AILesionSizeInfo>(lesionSize.Description);
                        if (lesionInfo != null)
                        {
                            var lesionDescription = GetLesionSizeDescription(lesionInfo, lenghPerPixel);
                            if (!string.IsNullOrEmpty(lesionDescription))
                            {
                                descriptionText += "\r\n" + lesionDescription;
                            }
                        }
                    }
                    // The dictionary key becomes the entry's id, pairing the text with its
                    // detected object.
                    var aiDiagnosisDescription = new AIDiagnosisDescriptionViewModel(item.Key, descriptionText);
                    AIDiagnosises.Add(aiDiagnosisDescription);
                }
            }
            else
            {
                IsVisible = false;
            }
        }

        private string GetDescriptionFirstLetterUpper(string key)
        {
            if (string.IsNullOrEmpty(key)) return string.Empty;
            var text = TranslateHelper.Translate(key);
            // Chinese text is returned unchanged because capitalisation does not apply. Other
            // languages get their first character upper-cased.
            if (TranslateHelper.CurrentLanguage == "Chinese")
            {
                return text;
            }
            return text.Substring(0, 1).ToUpper() + text.Substring(1);
        }

        private string GetLesionSizeDescription(AILesionSizeInfo lesionInfo, double lenghPerPixel)
        {
            var horizontalLenght = ConvertPxTocm(lesionInfo.HorizontalLengthInPixel, lenghPerPixel);
            var verticalLenght = ConvertPxTocm(lesionInfo.VerticalLengthInPixel, lenghPerPixel);
            // Either side rounding to zero drops the whole size line, for example 0.3 px at 0.01
            // cm/px gives 0.
            if (horizontalLenght == 0 || verticalLenght == 0)
            {
                return string.Empty;
            }
            // The ratio compares vertical to horizontal: 0.8 cm tall and 1.2 cm wide gives "<1",
            // and equal sides keep "=1".
            var ratio = "=1";
            if (verticalLenght > horizontalLenght)
            {
                ratio = ">1";
            }
            else if (verticalLenght < horizontalLenght)
            {
                ratio = "<1";
            }
            // For 120 px by 80 px at 0.01 cm/px this yields the translated "LesionSize" followed
            // by "1.2cm x 0.8cm", then an "AspectRatio" line with "<1". The numbers use the
            // current culture's format.
            return String.Format("{0} {1}cm x {2}cm", TranslateHelper.Translate("LesionSize"), horizontalLenght, verticalLenght)
                + "\r\n" + String.Format("{0} {1}", TranslateHelper.Translate("AspectRatio"), ratio);
        }

        private double ConvertPxTocm(double pxValue, double lenghPerPixel)
        {
            // Rounds to two decimals, so 123 px at 0.0137 gives 1.69. The result is labelled cm,
            // so lenghPerPixel is treated as centimetres per pixel.
            return Math.Round(pxValue * lenghPerPixel, 2);
        }
    }
}
