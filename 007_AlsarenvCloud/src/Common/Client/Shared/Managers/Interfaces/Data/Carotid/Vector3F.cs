/*
 * Plain mutable three-float vector; its default value is all zeros.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid
{
    public struct Vector3F
    {
        public float X;
        public float Y;
        public float Z;
    }
}
