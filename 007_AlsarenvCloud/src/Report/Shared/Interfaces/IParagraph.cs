/*
 * A paragraph block with line spacing. Elements are added or inserted only as inline elements but
 * removed by element or index, with an event for collection changes.
 */
using Alsaren.IUS.Common.Args;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IParagraph : IBlockElement, IElement, IReportElement
	{
		float LineSpace { get; set; }
		event System.EventHandler<CollectionChangedArgs<IElement>> ElementsCollectionChanged;

		void RemoveElement(IElement element);
		void RemoveElement(int elementIndex);
		void AddElement(IInLineElemnt element);
		void InsertElement(IInLineElemnt element, int index);
	}
}
