/*
 * Base view model with description, visibility and enabled state, disposable when no longer
 * needed.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IViewModel : IDisposable
    {
        string Description { get; set; }

        bool IsVisible { get; set; }

        bool IsEnabled { get; set; }
    }
}
