/*
 * Declares a disposable object that holds an observable, replaceable collection of
 * MeasureCarotidPoint items.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using System.Collections.ObjectModel;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ICarotidFeature : IDisposable
    {
        ObservableCollection<MeasureCarotidPoint> InnerPoints { get; set; }
    }
}
