/*
 * Declares the contract every report-template element view model shares: an Id and Index, tags,
 * horizontal and vertical alignment, a settable Parent link, selection and change flags, and
 * deletion. GetElement exposes the underlying IElement.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces
{
    public interface IElementViewModel : IViewModel, IDisposable
    {
        string Id { get; }
        int Index { get; }
        ElementTag Tag { get; set; }
        MeasureTag MeasureTag { get; set; }
        HorizontalLayout HorizontalAlignment { get; set; }
        VerticalLayout VerticalAlignment { get; set; }
        IElementViewModel Parent { get; set; }
        bool IsSelected { get; set; }
        bool IsChanged { get; set; }

        void Delete(bool? isHeader = null);
        IElement GetElement();
        /// <summary>
        /// Typed counterpart to Parent; the constraint limits T to reference types that are
        /// themselves element view models.
        /// </summary>
        T GetParent<T>() where T : class, IElementViewModel;

        bool IsChanging { get; set; }
    }
}
