/*
 * Measures a stenosis with two inner straight-line tools whose lengths, D1 and D2, feed one
 * StenosisFeature. Mouse events go to the selected inner tool. When that tool finishes a line, the
 * stenosis feature is created and registered with the carotid measure manager if it does not exist
 * yet, and the line is attached to it as a result feature and a labelled inner node. Each attached
 * line's ResultValueChanged recomputes the stenosis percentage from both diameters. A new press on
 * a waiting inner tool first detaches that tool's previous line, so redrawing D1 or D2 replaces
 * it.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    public class StenosisMeasureItem : Carotid3DMeasureItem
    {
        /// <summary>
        /// Remembers the node made for each inner tool, so FeatureRemoveInnerItem can take the
        /// right node out of AutoMeasureInnerResults.
        /// </summary>
        private readonly Dictionary<Carotid3DMeasureItem, CarotidInnerNode> _measureItemNodes =
            new Dictionary<Carotid3DMeasureItem, CarotidInnerNode>();

        /// <summary>
        /// Fetched from AppManager on first use and kept afterwards.
        /// </summary>
        private ICarotidMeasureManager _carotidMeasureManager;
        public List<Carotid3DMeasureItem> InnerItems { get; }
        public Carotid3DMeasureItem SelectedInnerItem { get; set; }

        public StenosisMeasureItem()
        {
            // Two separate instances give D1 and D2; D1 is selected at the start.
            InnerItems = new List<Carotid3DMeasureItem>() { new StraightLineMeasureItem(), new StraightLineMeasureItem() };
            SelectedInnerItem = InnerItems[0];
        }

        private void OnResultValueChanged(object sender, EventArgs e)
        {
            if(Feature == null)
            {
                return;
            }

            var featureValue = (StenosisFeature) Feature;
            // Nothing is computed until both diameters are attached.
            if(featureValue.AutoMeasureResultFeatures.Count < 2)
            {
                return;
            }

            var result1 = (StraightLineFeature) featureValue.AutoMeasureResultFeatures[0];
            var result2 = (StraightLineFeature) featureValue.AutoMeasureResultFeatures[1];

            // Reduction as a percent of the larger diameter, e.g. 8 and 6 give (8-6)/8*100 = 25.
            // Equal diameters give 0, including when both are zero.
            if(result1.ResultValue > result2.ResultValue)
            {
                featureValue.ResultValue = (result1.ResultValue - result2.ResultValue) / result1.ResultValue * 100;
            }
            else if(result1.ResultValue < result2.ResultValue)
            {
                featureValue.ResultValue = (result2.ResultValue - result1.ResultValue) / result2.ResultValue * 100;
            }
            else
            {
                featureValue.ResultValue = 0;
            }
        }

        private void FeatureAddInnerItem()
        {
            var innerFeature = (CarotidMeasureFeature) SelectedInnerItem.Feature;
            // Detaching before attaching means re-adding the same feature still leaves one
            // subscription, so each change triggers one recompute.
            innerFeature.ResultValueChanged -= OnResultValueChanged;
            innerFeature.ResultValueChanged += OnResultValueChanged;

            // Labels are 1-based, so the second tool under stenosis "3" is labelled "3.D2".
            var index = InnerItems.IndexOf(SelectedInnerItem) + 1;
            innerFeature.Annotation = $"{((StenosisFeature) Feature).Annotation}.D{index}";
            ((StenosisFeature) Feature).AutoMeasureResultFeatures.Add(innerFeature);

            var innerNode = new CarotidInnerNode($"D{index}", innerFeature);
            // Any tool but the last is inserted at the front and the last is appended. With two
            // tools this puts D1 before D2 whichever is drawn first: D2 then D1 gives [D2], then
            // [D1, D2].
            if (index < InnerItems.Count)
            {
                ((StenosisFeature) Feature)?.AutoMeasureInnerResults.Insert(0, innerNode);
            }
            else
            {
                ((StenosisFeature) Feature)?.AutoMeasureInnerResults.Add(innerNode);
            }

            // A redrawn tool's entry is replaced, keeping one node per tool.
            if (!_measureItemNodes.ContainsKey(SelectedInnerItem))
            {
                _measureItemNodes.Add(SelectedInnerItem, innerNode);
            }
            else
            {
                _measureItemNodes[SelectedInnerItem] = innerNode;
            }
        }

        private void FeatureRemoveInnerItem()
        {
            var innerFeature = (CarotidMeasureFeature) SelectedInnerItem.Feature;
            // Only a line still attached to this stenosis is detached, and the tool's feature is
            // then cleared.
            if (((StenosisFeature) Feature).AutoMeasureResultFeatures.Contains(innerFeature))
            {
                innerFeature.ResultValueChanged -= OnResultValueChanged;
                ((StenosisFeature) Feature).AutoMeasureResultFeatures.Remove(innerFeature);
                ((StenosisFeature) Feature).AutoMeasureInnerResults.Remove(_measureItemNodes[SelectedInnerItem]);
                SelectedInnerItem.Feature = null;
            }
        }

        public override bool Execute(MouseActionArgs args)
        {
            if (args == null)
            {
                return false;
            }
            
            // Once a stenosis exists, a fresh press on the waiting selected tool drops that tool's
            // old line so the new line replaces it.
            if(SelectedInnerItem.DrawingStatus == MeasureDrawingStatus.Waiting 
            && args.MouseActionEnum == MouseActionEnum.MouseDown
            && Feature != null)
            {
                FeatureRemoveInnerItem();
            }

            if (SelectedInnerItem.Execute(args))
            {
                // The stenosis feature is registered through AddFeature before the inner line is
                // attached, so any annotation AddFeature gives it is already set when the line's
                // label is built from it.
                if(Feature == null)
                {
                    Feature = new StenosisFeature();

                    if(_carotidMeasureManager == null)
                    {
                        _carotidMeasureManager = AppManager.Instance.GetManager<ICarotidMeasureManager>();
                    }
                    _carotidMeasureManager.AddFeature(Feature);
                }

                FeatureAddInnerItem();
                // Returns false in every case, so the manager's MoveMeasureItem never adds the
                // stenosis feature itself; it enters the feature list only through AddFeature
                // here.
                return false;
            }

            return false;
        }
    }
}
