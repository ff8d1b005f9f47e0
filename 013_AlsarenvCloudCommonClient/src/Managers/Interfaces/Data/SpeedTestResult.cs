/*
 * Declares SpeedTestResult with no members, so its instances carry no data.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class SpeedTestResult
    {
    }
}
