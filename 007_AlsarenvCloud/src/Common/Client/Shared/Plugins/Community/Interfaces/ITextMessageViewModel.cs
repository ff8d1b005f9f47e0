/*
 * A disposable view model exposing the read-only text of a text message.
 */
using Alsaren.IUS.Common.Client.Interfaces;
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    internal interface ITextMessageViewModel : IViewModel, IDisposable
    {
        string Text { get; }
    }
}
