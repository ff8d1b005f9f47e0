/*
 * RTFontStyle lists the font styles. A text element keeps a list of them, so several can apply at
 * once, alongside the font name, size, colours, line length and width, and wrapping, with events
 * when the styles or the colour change.
 */
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Models;
using System.Collections.Generic;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	[DataContract(Namespace = "")]
	public enum RTFontStyle
	{
		[EnumMember()]
		Regular,
		[EnumMember()]
		Bold,
		[EnumMember()]
		Italic,
		[EnumMember()]
		Underline,
		[EnumMember()]
		Strikeout
	}

	public interface ITextElement : IInLineElemnt, IElement, IReportElement
	{
		event System.EventHandler OnFontStylesChanged;
		event System.EventHandler OnFontColorChanged;

		string FontName { get; set; }
		double FontSize { get; set; }
		List<RTFontStyle> FontStyles { get; set; }
		RTColor FontColor { get; set; }
		RTColor Background { get; set; }
		int LineLength { get; set; }
		double LineWidth { get; set; }
		bool TextWrap { get; set; }
	}
}
