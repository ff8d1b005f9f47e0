namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    /// <summary>
    /// Picks the image pair BoolToImageConvert shows for true and false.
    /// </summary>
    public enum ImageParameterEnum
    {
        Eye,
        Video,
        Report,
        Measure,
        Evaluate,
        StraightLine,
        Area,
        Cover,
        BeginSoon,
        MyCourse,
        HistoryVideo,
        FullScreen,
        Mute,
        HandsFree
    }

    /// <summary>
    /// Picks the colour pair BoolToColorConverter shows for true and false.
    /// </summary>
    public enum ParameterMode
    {
        Term,
        Measure,
        Draw,
        Play
    }

    /// <summary>
    /// The list whose row height RowNumberToHeightConverter uses.
    /// </summary>
    public enum ItemParameterEnum
    {
        ServerNumbers,
        TermType
    }

    /// <summary>
    /// The kind of live whose status LiveVideoStatusToTextExtension describes.
    /// </summary>
    public enum LiveTypeParameterEnum
    {
        Terminal,
        LiveTalking
    }
}
