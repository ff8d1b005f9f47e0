/*
 * Root of an automated measurement, labelled by a description. It owns two notifying lists: the
 * result features it produced and the inner result nodes shown for it. Changes in either list are
 * re-raised as this feature's own events, with the feature as sender. OnMeasureFinished is called
 * by outside code to announce that the measurement is complete.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    /// <summary>
    /// 自动化测量的ROOT
    /// </summary>
    public class AutoMeasureFeature : CarotidMeasureFeature
    {
        public string Description { get;  }

        public NotificationList<CarotidMeasureFeature> AutoMeasureResultFeatures { get; }

        public NotificationList<CarotidInnerNode> AutoMeasureInnerResults { get; }

        public event System.EventHandler MeasureFinished;

        public event System.EventHandler<CollectionChangedArgs<CarotidMeasureFeature>> MeasureResultCollectionChanged;

        public event System.EventHandler<CollectionChangedArgs<CarotidInnerNode>> InnerResultCollectionChanged;

        public AutoMeasureFeature(string description)
        {
            Description = description;
            // Each list reports its changes through the callback handed to it here, which is how
            // the forwarding events fire.
            AutoMeasureResultFeatures = new NotificationList<CarotidMeasureFeature>(OnAutoMeasureFeatureCollectionChanged);
            AutoMeasureInnerResults = new NotificationList<CarotidInnerNode>(OnAutoMeasureResultCollectionChanged);
        }

        protected virtual void OnAutoMeasureFeatureCollectionChanged(object sender,
            CollectionChangedArgs<CarotidMeasureFeature> e)
        {
            // Copies the delegate first, so an unsubscribe between the null check and the call
            // cannot leave it null.
            var measureResultCollectionChanged = MeasureResultCollectionChanged;
            if (measureResultCollectionChanged == null)
            {
                return;
            }

            measureResultCollectionChanged(this, e);
        }

        protected virtual void OnAutoMeasureResultCollectionChanged(object sender, CollectionChangedArgs<CarotidInnerNode> e)
        {
            var measureResultChanged = InnerResultCollectionChanged;
            if (measureResultChanged == null)
            {
                return;
            }

            measureResultChanged(this, e);
        }

        /// <summary>
        /// Raises MeasureFinished with empty event args whenever a caller signals completion.
        /// </summary>
        public virtual void OnMeasureFinished()
        {
            MeasureFinished?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
