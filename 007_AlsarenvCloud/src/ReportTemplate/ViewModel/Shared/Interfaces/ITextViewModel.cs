/*
 * Adds text styling to the element contract: font name and size, bold, italic and underline flags,
 * colours, wrapping, and line length and width.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces
{
    public interface ITextViewModel : IElementViewModel, IViewModel, IDisposable
    {
        string FontName { get; set; }
        double FontSize { get; set; }
        bool IsItalic { get; set; }
        bool IsBold { get; set; }
        bool IsUnderline { get; set; }
        /// <summary>
        /// Text and background colours both use the shared RTColor type.
        /// </summary>
        RTColor FontColor { get; set; }
        RTColor Background { get; set; }
        bool TextWrap { get; set; } // 文本自动换行
        int LineLength { get; set; } //有效长度
        double LineWidth { get; set; } //线条粗度
    }
}
