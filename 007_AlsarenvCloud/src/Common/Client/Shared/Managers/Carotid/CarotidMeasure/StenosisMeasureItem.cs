/*
 * Builds a stenosis measurement from two straight-line measurements. Execute forwards mouse input
 * to the selected inner line item. When that item starts a new line, the stenosis feature is
 * created and registered with the measure manager if it does not exist yet, and the line's feature
 * is attached as D1 or D2. Each line's ResultValueChanged event recomputes the stenosis
 * percentage, and redrawing a line first detaches its old feature.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features.ResultNode;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
    public class StenosisMeasureItem : Carotid3DMeasureItem
    {
        #region Fields

        private ICarotidMeasureManager _carotidMeasureManager;
        /// <summary>
        /// Maps each inner item to the result node created for it, so FeatureRemoveInnerItem can
        /// remove that exact node later.
        /// </summary>
        private readonly Dictionary<Carotid3DMeasureItem, CarotidInnerNode> _measureItemNodes =
            new Dictionary<Carotid3DMeasureItem, CarotidInnerNode>();

        #endregion

        #region Constructors

        public StenosisMeasureItem()
        {
            InnerItems = new List<Carotid3DMeasureItem>
            {
                new StraightLineMeasureItem(),
                new StraightLineMeasureItem()
            };

            // The first line is selected at the start; nothing in this class switches to the
            // second one.
            SelectedInnerItem = InnerItems[0];
        }

        #endregion

        #region Properties

        public List<Carotid3DMeasureItem> InnerItems { get; }

        public Carotid3DMeasureItem SelectedInnerItem { get; set; }

        #endregion

        private void OnResultValueChanged(object sender, System.EventArgs e)
        {
            if (Feature == null)
            {
                return;
            }

            var feature = (StenosisFeature)Feature;
            // Needs both lines; with only one attached, the result stays as it was.
            if (feature.AutoMeasureResultFeatures.Count < 2)
            {
                return;
            }

            var feature1 = (StraightLineFeature)feature.AutoMeasureResultFeatures[0];
            var feature2 = (StraightLineFeature)feature.AutoMeasureResultFeatures[1];

            // Percent reduction relative to the longer line: lines of 10 and 4 give (10 - 4) / 10
            // * 100 = 60, whichever of the two is D1.
            if (feature1.ResultValue > feature2.ResultValue)
            {
                feature.ResultValue = (feature1.ResultValue - feature2.ResultValue) / feature1.ResultValue * 100;
            }
            else if (feature1.ResultValue < feature2.ResultValue)
            {
                feature.ResultValue = (feature2.ResultValue - feature1.ResultValue) / feature2.ResultValue * 100;
            }
            else
            {
                // Equal lengths give 0, including when both are zero, which avoids dividing by
                // zero.
                feature.ResultValue = 0;
            }
        }

        private void FeatureAddInnerItem()
        {
            var innerFeature = (CarotidMeasureFeature)SelectedInnerItem.Feature;
            // Removing the handler before adding it keeps a single subscription when the same
            // feature is attached again.
            innerFeature.ResultValueChanged -= OnResultValueChanged;
            innerFeature.ResultValueChanged += OnResultValueChanged;

            // The item's 1-based position names the line, so the first becomes D1 and its
            // annotation is the stenosis annotation followed by ".D1".
            var index = InnerItems.IndexOf(SelectedInnerItem) + 1;
            innerFeature.Annotation = $"{((StenosisFeature)Feature).Annotation}.D{index}";

            ((StenosisFeature)Feature).AutoMeasureResultFeatures.Add(innerFeature);
            var carotidInnerNode = new CarotidInnerNode($"D{index}", innerFeature);

            // Every item except the last goes to the front of the result list and the last goes to
            // the end, so with two items D1 comes before D2 in either drawing order.
            if (index < InnerItems.Count)
            {
                ((StenosisFeature) Feature)?.AutoMeasureInnerResults.Insert(0, carotidInnerNode);
            }
            else
            {
                ((StenosisFeature) Feature)?.AutoMeasureInnerResults.Add(carotidInnerNode);
            }

            if (!_measureItemNodes.ContainsKey(SelectedInnerItem))
            {
                _measureItemNodes.Add(SelectedInnerItem, carotidInnerNode);
            }
            else
            {
                _measureItemNodes[SelectedInnerItem] = carotidInnerNode;
            }
        }

        private void FeatureRemoveInnerItem()
        {
            var innerFeature = (CarotidMeasureFeature)SelectedInnerItem.Feature;

            // Nothing to undo when the item's feature was never attached.
            if (!((StenosisFeature)Feature).AutoMeasureResultFeatures.Contains(innerFeature))
            {
                return;
            }

            innerFeature.ResultValueChanged -= OnResultValueChanged;

            ((StenosisFeature)Feature).AutoMeasureResultFeatures.Remove(innerFeature);
            ((StenosisFeature)Feature).AutoMeasureInnerResults.Remove(_measureItemNodes[SelectedInnerItem]);

            // Clearing the inner item's feature means its next drawing starts without the old
            // line.
            SelectedInnerItem.Feature = null;
        }

        public override bool Execute(MouseActionArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // A press on a waiting line means it is being redrawn, so its old feature is detached
            // from the stenosis first.
            if (SelectedInnerItem.DrawingStatus == MeasureDrawingStatus.Waiting &&
                args.MouseActionEnum == MouseActionEnum.MouseDown)
            {
                if (Feature != null)
                {
                    FeatureRemoveInnerItem();
                }
            }

            // A true return means the inner item has just started a line and set its Feature,
            // which FeatureAddInnerItem casts and attaches.
            if (SelectedInnerItem.Execute(args))
            {
                if (Feature == null)
                {
                    Feature = new StenosisFeature();

                    if (_carotidMeasureManager == null)
                    {
                        // The manager is looked up once, on first need, and then reused.
                        _carotidMeasureManager = AppManager.Instance.GetManager<ICarotidMeasureManager>();
                    }
                    _carotidMeasureManager.AddFeature(Feature);
                }

                FeatureAddInnerItem();
                // This item returns false on every path, whatever the inner item returned.
                return false;
            }

            return false;
        }
    }
}
