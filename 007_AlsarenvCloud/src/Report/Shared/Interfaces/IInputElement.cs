/*
 * An element that can be made read-only and supplies a default value.
 */
using Alsaren.vCloud.Report.Shared.Models;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IInputElement : IElement, IReportElement
	{
		bool IsReadOnly { get; set; }

		IElementValue GetDefaultValue();
	}
}
