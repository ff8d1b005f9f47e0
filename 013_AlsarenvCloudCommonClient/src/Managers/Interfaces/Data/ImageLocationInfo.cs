namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// Where on the body an exam image was taken, as the ultrasound terminal recorded it.
    /// </summary>
    public abstract class ImageLocationInfo
    {
    }
}
