/*
 * Builds a tabbed exam record view whose visible tabs depend on whether the exam is finished. The
 * constructor creates three child view models but adds only the reports tab. Setting IsFinished
 * adds or removes the exam data and local images tabs, passes the flag to the reports tab, and
 * selects the first tab.
 */
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class ExamRecordDetailViewModel : TabControlViewModel
    {
        private readonly ExamDatasViewModel _examDatasViewModel;
        private readonly LocalExamImagesViewModel _localExamImagesViewModel;
        private readonly ReportsTabItemViewModel _reportsTabItemViewModel;

        /// <summary>
        /// Starts false, yet the extra tabs appear only once the setter runs with false.
        /// </summary>
        private bool _isFinished;

        public bool IsFinished
        {
            get { return _isFinished; }
            set
            {
                _isFinished = value;

                if (_isFinished)
                {
                    TabItems.Remove(_examDatasViewModel);
                    TabItems.Remove(_localExamImagesViewModel);
                }
                else
                {
                    // Inserting images at 0 and then exam data at 0 gives the order exam data,
                    // images, reports.
                    if (!TabItems.Contains(_localExamImagesViewModel))
                        TabItems.Insert(0, _localExamImagesViewModel);

                    if (!TabItems.Contains(_examDatasViewModel))
                        TabItems.Insert(0, _examDatasViewModel);
                }

                _reportsTabItemViewModel.IsFinished = _isFinished;
                // When finished, only the reports tab remains, so it is selected.
                SelectedTabItem = TabItems.FirstOrDefault();
            }
        }

        public ExamDatasViewModel ExamDatasViewModel
        {
            get { return _examDatasViewModel; }
        }

        public ReportsTabItemViewModel ReportsTabItemViewModel
        {
            get { return _reportsTabItemViewModel; }
        }

        public ExamRecordDetailViewModel()
        {
            _examDatasViewModel = new ExamDatasViewModel();
            _localExamImagesViewModel = new LocalExamImagesViewModel();
            _reportsTabItemViewModel = new ReportsTabItemViewModel();

            TabItems.Add(_reportsTabItemViewModel);
        }

        protected override void DoDispose()
        {
            // Disposes each tab currently held in TabItems.
            foreach (var item in TabItems)
            {
                item.Dispose();
            }
        }
    }
}
