/*
 * Page view model with a closed flag and an event that asks for the page to be closed.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IPageViewModel : IViewModel
    {
        event EventHandler ClosedRequest;

        bool IsClosed { get; set; }
    }
}
