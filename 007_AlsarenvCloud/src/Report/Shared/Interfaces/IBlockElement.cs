/*
 * An element that holds a read-only, ordered list of child elements.
 */
using System.Collections.Generic;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IBlockElement : IElement, IReportElement
	{
		IReadOnlyList<IElement> Elements { get; }
	}
}
