namespace Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces
{
    /// <summary>
    /// Marks the view models of block-level elements (paragraphs, tables, grids) that a cell or a
    /// page lists as its blocks.
    /// </summary>
    public interface IBlockViewModel : IElementViewModel
    {
    }
}
