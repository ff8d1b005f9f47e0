/*
 * Holds one chart point: an X label, an integer Y value and a label.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models
{
    public class ChartModel
    {
        public string Xdata { get; set; }
        public int Ydata { get; set; }
        public string ChartLabel { get; set; }
    }
}
