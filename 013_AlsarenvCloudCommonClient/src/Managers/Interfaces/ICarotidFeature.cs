/*
 * Describes a disposable carotid measurement feature whose measure points sit in a replaceable
 * observable collection.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ICarotidFeature : IDisposable
    {
        ObservableCollection<MeasureCarotidPoint> InnerPoints { get; set; }
    }
}
