/*
 * Holds one chart point: a text X value, an integer Y value and a series label.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.Models
{
    public class ChartModel
    {
        public string Xdata { get; set; }

        public int Ydata { get; set; }

        public string ChartLabel { get; set; }
    }
}
