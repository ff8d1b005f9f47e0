/*
 * Page view model contract adding a close request event, a busy flag and a leave check.
 */
using System;

namespace Alsaren.IUS.Common.Client.Interfaces
{
    public interface IPageViewModel : IViewModel, IDisposable
    {
        event EventHandler ClosedRequest;
        bool IsBusy { get; set; }
        bool CanLeave();
    }
}
