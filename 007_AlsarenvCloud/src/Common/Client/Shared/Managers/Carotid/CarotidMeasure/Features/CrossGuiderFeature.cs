/*
 * Holds the crosshair's current mouse location and raises MeasureCarotidPointChanged with the new
 * point whenever a different point object is assigned.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    /// <summary>
    /// 准星Feature，用于在病人标记测量的时候，定位所需的帮助点位。事实上，可以使用MeasureCarotidPoint,这里是为了关系，而进行的一层包装。
    /// </summary>
    public class CrossGuiderFeature 
    {
        private MeasureCarotidPoint _mouseLocation;

        public event EventHandler<MeasureCarotidPoint> MeasureCarotidPointChanged;

        public MeasureCarotidPoint MouseLocation
        {
            get => _mouseLocation;
            set
            {
                // Compares by reference: a new point with equal coordinates still raises the
                // event, while assigning the same instance again, or null twice, does not.
                if (_mouseLocation != value)
                {
                    _mouseLocation = value;
                    OnMeasureCarotidPointChanged(_mouseLocation);
                }
            }
        }

        protected virtual void OnMeasureCarotidPointChanged(MeasureCarotidPoint e)
        {
            var handler = MeasureCarotidPointChanged;
            handler?.Invoke(this, e);
        }
    }
}
