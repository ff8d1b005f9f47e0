/*
 * Plain data holder pairing a weekday label with a number and a selection flag.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class WeekdayInfo
    {
        public string WeekDay { get; set; }
        public int WeekNumber { get; set; }
        public bool IsSelect { get; set; }
    }
}
