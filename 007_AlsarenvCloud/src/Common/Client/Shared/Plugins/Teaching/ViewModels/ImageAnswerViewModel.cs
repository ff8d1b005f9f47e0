/*
 * Holds one answer marker tied to a position in a video: an id, a description taken from the name,
 * a target time, whether deleting is allowed, and a fraction in Percentage derived from the target
 * time. Each setter raises change notification only when the value actually differs.
 */
using Newtonsoft.Json;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ImageAnswerViewModel : IUS.Common.Client.ViewModels.ViewModel
	{
		public string Id { get; set; }

		public IUS.Common.Client.ViewModels.ButtonCommand EraseCommand { get; set; }
		public IUS.Common.Client.ViewModels.ButtonCommand SkipCommand { get; set; }

        bool _deleteButtonVisble = false;
        public bool DeleteButtonVisble
        {
            set
            {
                if (_deleteButtonVisble != value)
                {
                    _deleteButtonVisble = value;

                    OnPropertyChanged(() => DeleteButtonVisble);
                }
            }
            get
            {
                return _deleteButtonVisble;
            }
        }

        /// <summary>
        /// Starts at -1 until the constructor assigns the caller's value; Percentage stays 0 until
        /// UpdateCoordinates is called.
        /// </summary>
        private int _targetTime = -1;
        private double _percentage = 0;

        public double Percentage
        {
            set
            {
                if (_percentage != value)
                {
                    _percentage = value;
                    OnPropertyChanged(() => Percentage);
                }
            }
            get => _percentage;
        }

        public int TargetTime
        {
            set
            {
                if (_targetTime != value)
                {
                    _targetTime = value;
                    OnPropertyChanged(() => TargetTime);
                }
            }
            get => _targetTime;
        }

        public ImageAnswerViewModel(string id, string name,int targetTime, bool isCanDeleted)
        {
            Id = id;
            Description = name;
            TargetTime = targetTime;
            DeleteButtonVisble = isCanDeleted;

        }

        /// <summary>
        /// Divides TargetTime by videoLength - 1, so a TargetTime of videoLength - 1 gives 1.0;
        /// e.g. TargetTime 49 with videoLength 100 gives 49 / 99 ≈ 0.495. Lengths of 0 or 1 give 0,
        /// which also avoids dividing by zero or by a negative count.
        /// </summary>
        public void UpdateCoordinates(int videoLength)
        {        
            Percentage = videoLength <= 1 ? 0 : (double)_targetTime / (videoLength - 1);
        }
	}
}
