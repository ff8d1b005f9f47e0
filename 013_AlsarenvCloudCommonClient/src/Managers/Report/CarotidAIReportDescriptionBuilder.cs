/*
 * Builds the description and summary text for one carotid AI measurement. Both lists start with
 * the translated scan type and one ImageIndex entry per index. Then one finding is added, taken
 * from the plaque result or else from the posterior intima thickness. Each list is joined with
 * spaces into an AIReportDescriptionInfo.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    public class CarotidAIReportDescriptionBuilder
    {

        /// <summary>
        /// Threshold in the same unit as IntimaThick.
        /// </summary>
        public const float IntimaThickStandard = 1f;

        public static AIReportDescriptionInfo GetCarotidAIReportDescription(CarotidAIMeasureResult carotidAIDiagResultInfo, CarotidScanType carotidScanType, IList<int> indexList)
        {
            var description = new List<string>();
            var summay = new List<string>();
            // With an empty index list nothing is added, so both returned strings are empty.
            if (indexList.Any())
            {
                description.Add(TranslateHelper.Translate(carotidScanType.ToString() ?? ""));
                summay.Add(TranslateHelper.Translate(carotidScanType.ToString() ?? ""));

                for (int i = 0; i < indexList.Count(); i++)
                {
                    // Each index adds one formatted ImageIndex entry to both lists; for example,
                    // indexes [2, 5] add two entries.
                    description.Add(string.Format(TranslateHelper.Translate("ImageIndex"), indexList[i]));
                    summay.Add(string.Format(TranslateHelper.Translate("ImageIndex"), indexList[i]));
                }

                // The plaque branch runs only for a present, successful result whose count type is
                // not None. A count type other than OnePlaque or MultiPlaque adds no finding at
                // all.
                if (carotidAIDiagResultInfo.PlaqueResult != null && carotidAIDiagResultInfo.PlaqueResult.IsSuccess && carotidAIDiagResultInfo.PlaqueResult.PlaqueCountType != PlaqueCountType.None)
                {
                    switch (carotidAIDiagResultInfo.PlaqueResult.PlaqueCountType)
                    {
                        case PlaqueCountType.OnePlaque:
                            // Arguments are passed in this order: intima thickness, width, height,
                            // stenosis. A missing PostIntima passes null, which string.Format
                            // renders as empty text.
                            description.Add(string.Format(TranslateHelper.Translate("OnePlaqueDescription"),
                                carotidAIDiagResultInfo.IntimaResult.PostIntima?.IntimaThick,
                                carotidAIDiagResultInfo.PlaqueResult.PlaqueWidth, carotidAIDiagResultInfo.PlaqueResult.PlaqueHeight,
                                carotidAIDiagResultInfo.PlaqueResult.Stenosis));
                            summay.Add(TranslateHelper.Translate("OnePlaqueSummary"));
                            break;
                        case PlaqueCountType.MultiPlaque:
                            // Any plaque type other than HardPlaque is described as Hypoechoic and
                            // summarized as SoftPlaque.
                            description.Add(string.Format(TranslateHelper.Translate("MultiPlaqueDescription"), carotidAIDiagResultInfo.IntimaResult.PostIntima?.IntimaThick,
                                carotidAIDiagResultInfo.PlaqueResult.PlaqueType == PlaqueType.HardPlaque ? TranslateHelper.Translate("Hyperechoic") : TranslateHelper.Translate("Hypoechoic"),
                                carotidAIDiagResultInfo.PlaqueResult.PlaqueWidth, carotidAIDiagResultInfo.PlaqueResult.PlaqueHeight, carotidAIDiagResultInfo.PlaqueResult.Stenosis));
                            summay.Add(string.Format(TranslateHelper.Translate("MultiPlaqueSummary"), carotidAIDiagResultInfo.PlaqueResult.PlaqueType == PlaqueType.HardPlaque ? TranslateHelper.Translate("HardPlaque") : TranslateHelper.Translate("SoftPlaque")));
                            break;
                    }
                }
                else
                {
                    // A null thickness makes the lifted comparison false and selects the normal
                    // text. Thickness 1.2 gives thickening, while exactly 1.0 still counts as
                    // normal.
                    if (carotidAIDiagResultInfo.IntimaResult.PostIntima?.IntimaThick > IntimaThickStandard)
                    {
                        description.Add(string.Format(TranslateHelper.Translate("ThickeningIntimaDescription"), carotidAIDiagResultInfo.IntimaResult.PostIntima?.IntimaThick));
                        summay.Add(TranslateHelper.Translate("ThickeningIntimaSummary"));
                    }
                    else
                    {
                        description.Add(string.Format(TranslateHelper.Translate("NormalIntimaDescription"), carotidAIDiagResultInfo.IntimaResult.PostIntima?.IntimaThick));
                        summay.Add(TranslateHelper.Translate("NormalIntimaSummary"));
                    }
                }
            }

            // Parts are joined with single spaces, e.g. translated scan type, then image entries,
            // then the finding.
            var summaryStr = string.Join(" ", summay);
            return new AIReportDescriptionInfo(string.Join(" ", description), summaryStr);

        }

    }

}
