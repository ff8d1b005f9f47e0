namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// The display page opened on one image, cine or video of an exam for measuring (written for issue 6 from its
    /// caller, ExamDataViewModel): the display page with the exam data it was opened on and the record's detail tabs,
    /// whose IsFinished the caller sets once the server tells whether the record is finished.
    /// </summary>
    public class MeasureDisplayPageViewModel : AlsarenDisplayPageViewModel
    {
        public ExamDataViewModel ExamData { get; }

        public ExamRecordDetailViewModel RecordViewModel { get; }

        public MeasureDisplayPageViewModel(ExamDataViewModel examData)
        {
            ExamData = examData;
            RecordViewModel = new ExamRecordDetailViewModel();
        }

        protected override void DoDispose()
        {
            RecordViewModel.Dispose();
            base.DoDispose();
        }
    }
}
