/*
 * Declares the view-model contracts for report template elements. The base contract covers
 * identity, position, tag, measure tag, alignment, a parent link, selection and change flags,
 * deletion and access to the underlying element. Image, input, text and selector contracts extend
 * it. A selector inherits both the text and the input contracts, so it must supply font styling as
 * well as a value and a required-settings check.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using ElementTag = Alsaren.vCloud.Report.Shared.Interfaces.ElementTag;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces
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

        bool IsChanging { get; set; }

        bool IsChanged { get; set; }

        /// <summary>
        /// The flag is nullable, so callers can pass true, false or leave it unset as null.
        /// </summary>
        void Delete(bool? isHeader = null);

        IElement GetElement();

        /// <summary>
        /// The type argument must be a reference type implementing IElementViewModel.
        /// </summary>
        T GetParent<T>()
            where T : class, IElementViewModel;
    }

    public interface IImageViewModel : IElementViewModel
    {
        ImageStretch Stretch { get; set; }
        double Width { get; set; }
        double Height { get; set; }
    }

    public interface IInputElementViewModel : IElementViewModel
    {
        bool IsReadOnly { get; set; }

        IElementValue GetElementValue();

        bool RequiredSettingFinished();
    }

    /// <summary>
    /// 可输入Text元素
    /// </summary>
    public interface ITextViewModel : IElementViewModel
    {
        string FontName { get; set; }

        /// <summary>
        /// 此处存储跨平台字体大小，单位为Pixel
        /// </summary>
        double FontSize { get; set; }

        bool IsItalic { get; set; }

        bool IsBold { get; set; }

        bool IsUnderline { get; set; }

        RTColor FontColor { get; set; }

        RTColor Background { get; set; }

        bool TextWrap { get; set; }

        int LineLength { get; set; }

        double LineWidth { get; set; }
    }

    /// <summary>
    /// Both base contracts derive from IElementViewModel, so one implementation of the shared
    /// members serves both of them.
    /// </summary>
    public interface ISelectorViewModel : ITextViewModel, IInputElementViewModel
    {
        /// <summary>
        /// 风格
        /// </summary>
        SelectorDisplayStyle DisplayStyle { get; set; }

        /// <summary>
        /// Selector的选项
        /// </summary>
        List<string> Items { get; set; }

        /// <summary>
        /// 显示风格菜单
        /// </summary>
        bool ShowDisplayStyle { get; set; }
    }
}
