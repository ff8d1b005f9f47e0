/*
 * An ordered list of blocks that can be appended, inserted at an index or removed, with a change
 * event and a walk over all contained elements.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IReportTemplateBody
	{
		event System.EventHandler<CollectionChangedArgs<IBlockElement>> BlocksCollectionChanged;

		IReadOnlyList<IBlockElement> Blocks { get; }

		void AddBlock(IBlockElement block);
		void RemoveBlock(IBlockElement block);
		void InsertBlock(IBlockElement block, int index);
        IEnumerable<IElement> GetAllElements();
	}
}
