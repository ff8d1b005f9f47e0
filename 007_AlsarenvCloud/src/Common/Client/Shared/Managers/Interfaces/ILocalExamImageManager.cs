/*
 * Declares the internal manager of local exam images. It keeps a notifying image list with its own
 * collection-changed event, stores one image at a time, looks images up by exam record id and
 * clears all of them asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    internal interface ILocalExamImageManager : IClientManager
    {
        /// <summary>
        /// Changes can be observed through the INotificationList itself or through
        /// LocalExamImageCollectionChanged.
        /// </summary>
        INotificationList<LocalExamImage> LocalExamImages { get; }
        event EventHandler<CollectionChangedArgs<LocalExamImage>> LocalExamImageCollectionChanged;

        void Store(LocalExamImage localExamImage);

        IEnumerable<LocalExamImage> GetLocalExamImageByExamRecordId(string examRecordId,bool loadAIDiagnosisImage =false);

        Task ClearAllAsync();
    }
}
