/*
 * Represents one scale choice. DisplayName shows it as a percent, so 0.5 gives "50%".
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class ScalesViewModel :ViewModel
    {
        public string DisplayName { get;set; }
        public double Scale { get; set; }

        public ScalesViewModel(double scale)
        {
            Scale = scale;
            DisplayName = (scale*100).ToString() + "%";
        }
    }
}
