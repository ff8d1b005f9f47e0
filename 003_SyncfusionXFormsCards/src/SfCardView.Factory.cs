namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// This is resolved per platform through DependencyService. The card passes itself inside
    /// AnimationArgs.
    /// </summary>
    internal interface IAnimate
    {
        void AnimateTo(double duration, params AnimationArgs[] animationArgs);
    }
}

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Specifies the indicator position for the card view
    /// </summary>
    public enum IndicatorPosition
    {
        Left,
        Top,
        Right,
        Bottom
    }

}
