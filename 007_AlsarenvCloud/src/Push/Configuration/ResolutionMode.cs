/*
 * Five resolution settings; MediumLow comes last with value 4, so it does not sit between Low and
 * Medium.
 */
namespace Alsaren.vCloud.Push.Configuration
{
    public enum ResolutionMode
    {
        Low,

        Medium,

        High,

        Height900,

        MediumLow
    }
}
