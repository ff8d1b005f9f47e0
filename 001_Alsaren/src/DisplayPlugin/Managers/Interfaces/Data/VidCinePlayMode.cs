namespace DisplayPlugin.Managers.Interfaces.Data
{
    /// <summary>
    /// How Cine playback loops once it reaches the last frame.
    /// </summary>
    public enum VidCinePlayMode
    {
        /// <summary>
        /// 只會轉一次MovieDuration時間
        /// 轉幾格maxFrame等於转完了
        /// </summary>
        NoCycle,

        /// <summary>
        /// 一直轉，第一幀前面是最後一幀
        /// 最後一幀後面是第一幀
        /// </summary>
        SingleCycle,

        /// <summary>
        /// 一直轉，且0.5秒暫停時間
        /// 例如第0幀轉到最後一幀，這一個是一次Cycle
        /// 最後一幀轉回第0幀，再暫停0.5秒之後
        /// 再開始轉，這是第二次Cycle
        /// </summary>
        SequentialCycle,
        AutoContinue, 
    }
}
