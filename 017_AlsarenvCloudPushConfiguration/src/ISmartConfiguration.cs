namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// Marks a push configuration; callers use the concrete configuration class.
    /// </summary>
    public interface ISmartConfiguration
    {
    }
}
