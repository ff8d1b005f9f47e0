/*
 * Base view model contract: description text plus visibility and enabled flags, and disposal.
 */
using System;

namespace Alsaren.IUS.Common.Client.Interfaces
{
    public interface IViewModel : IDisposable
    {
        string Description { get; set; }
        bool IsVisible { get; set; }
        bool IsEnabled { get; set; }
    }
}
