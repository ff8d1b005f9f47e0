/*
 * Shows one speed test item's outcome for binding: a name given at construction, plus a
 * description, a Quality value and a result description that callers assign later. Each setter
 * compares the new value with the stored one and raises a change notification only when they
 * differ.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
    using Alsaren.IUS.Common.Client.ViewModels;

    public class SpeedTestResultViewModel : ViewModel
    {

        private string _testItemName;
        public string TestItemName
        {
            get => _testItemName;
            set
            {
                if (_testItemName != value)
                {
                    _testItemName = value;
                    OnPropertyChanged(() => TestItemName);
                }
            }
        }

        private string _testItemDescription;
        public string TestItemDescription
        {
            get => _testItemDescription;
            set
            {
                if (_testItemDescription != value)
                {
                    _testItemDescription = value;
                    OnPropertyChanged(() => TestItemDescription);
                }
            }
        }

        private Quality _quality;
        public Quality Quality
        {
            get => _quality;
            set
            {
                if (_quality != value)
                {
                    _quality = value;
                    OnPropertyChanged(() => Quality);
                }
            }
        }

        private string _resultDescription;
        public string ResultDescription
        {
            get => _resultDescription;
            set
            {
                if (_resultDescription != value)
                {
                    _resultDescription = value;
                    OnPropertyChanged(() => ResultDescription);
                }
            }
        }

        /// <summary>
        /// The name goes through the property setter, so a non-null name raises a change
        /// notification during construction; the other properties keep their default values until
        /// assigned.
        /// </summary>
        public SpeedTestResultViewModel(string testItemName)
        {
            TestItemName = testItemName;
        }

    }
}
