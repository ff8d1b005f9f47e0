/*
 * Camera contracts. Device info carries an id, a name and a crossbar input switch. The disposable
 * helper is initialized with a view and a size, reports its preview dimensions, switches cameras,
 * and raises ImageCaptured with CameraDatas.
 */
#region using

using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using System;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface ICameraDeviceInfo
    {
        string Id { get; set; }

        string Name { get; set; }

        void ChangeCrossbarInput(string crossbarInput);
    }

    public interface ICameraHelper : IDisposable
    {
        event EventHandler<CameraDatas> ImageCaptured;

        int PreviewWidth { get; }

        int PreviewHeight { get; }

        void Init(object view, int width, int height);

        void SwitchCamera();
    }
}
