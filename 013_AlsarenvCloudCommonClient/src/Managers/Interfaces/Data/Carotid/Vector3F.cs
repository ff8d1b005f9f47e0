namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// Mutable value type with public fields; copies do not share changes.
    /// </summary>
    public struct Vector3F
    {
        /// <summary>
        /// 浮点X
        /// </summary>
        public float X;

        /// <summary>
        /// 浮点Y
        /// </summary>
        public float Y;

        /// <summary>
        /// 浮点Z
        /// </summary>
        public float Z;
    }
}
