/*
 * Contract for an adjustable image parameter that signals changes and can reset.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid.ImageProcess
{
    public interface IImageParameter
    {
        event EventHandler ValueChanged;
        bool Changed { get; }
        void Reset();
    }
}
