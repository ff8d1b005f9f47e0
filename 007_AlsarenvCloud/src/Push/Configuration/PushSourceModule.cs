namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// 请求推流的来源
    /// </summary>
    public enum PushSourceModule
    {
        /// <summary>
        /// 超声推流
        /// </summary>
        UltrasoundMachine,

        /// <summary>
        /// 远诊共享屏幕推流
        /// </summary>
        Agent,

        /// <summary>
        /// Training and Chat have no description; their meaning comes from the names.
        /// </summary>
        Training,

        Chat,
        // Members the client logic (013) uses.
        Course,
        GlobalVirtualCam,
        MEETING,
        Screen,
    }
}
