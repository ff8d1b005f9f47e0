/*
 * Mirrors a stored term item's summary for a compact view and forwards each changed value to the
 * owning item view model, whose setter decides whether to persist it.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.DiagnosisTerm.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    /// <summary>
    /// 已存项目缩略显示用对象
    /// </summary>
    public class TermItemSummaryViewModel : ViewModel
    {
        private readonly TermItemViewModel _termItemViewModel;
		private string _summary;
		public string Summary { get { return _summary; } set { if (_summary != value) { _summary = value;OnPropertyChanged(() => Summary);_termItemViewModel.ItemSummary = value; } } }

		// ReSharper disable once SuggestBaseTypeForParameter
        public TermItemSummaryViewModel(TermItem itemInfo, TermItemViewModel termItemViewModel)
        {
            // Must be assigned before Summary below, because the Summary setter writes through to
            // this object.
            _termItemViewModel = termItemViewModel;
            Summary = itemInfo.Summary;
        }
    }
}
