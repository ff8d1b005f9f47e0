/*
 * Adds input behaviour to elements: a read-only flag, a way to produce an IElementValue, and a
 * check on required settings.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces
{
    public interface IInputElementViewModel : IElementViewModel, IViewModel, IDisposable
    {
        bool IsReadOnly { get; set; }
        IElementValue GetElementValue();
        bool RequiredSettingFinished();
    }
}
