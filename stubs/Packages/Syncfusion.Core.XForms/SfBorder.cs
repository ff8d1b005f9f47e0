// Stands in for Syncfusion.Core.XForms: SfBorder (a ContentView with border and shadow settings), the theme types
// part 003 uses (IParentThemeElement, ThemeElement, Core.CancelEventArgs) and the imported namespace
// Syncfusion.XForms.Effects.
using System.Collections.Generic;
using Stubs.Packages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Syncfusion.XForms.Border;assembly=Syncfusion.Core.XForms", "Syncfusion.XForms.Border")]

namespace Syncfusion.XForms.Border
{
    /// <summary>
    /// The real SfBorder draws its border, rounded corners and shadow around the content. This one
    /// is a plain ContentView: none of the properties below are read, so nothing is drawn.
    /// </summary>
    public class SfBorder : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = Bindable.Create<SfBorder, Color>(nameof(BorderColor), Color.Black);
        public static readonly BindableProperty BorderWidthProperty = Bindable.Create<SfBorder, double>(nameof(BorderWidth), 1d);
        public static readonly BindableProperty CornerRadiusProperty = Bindable.Create<SfBorder, Thickness>(nameof(CornerRadius));
        public static readonly BindableProperty HasShadowProperty = Bindable.Create<SfBorder, bool>(nameof(HasShadow));
        public static readonly BindableProperty LeftShadowWidthProperty = Bindable.Create<SfBorder, double>(nameof(LeftShadowWidth));
        public static readonly BindableProperty TopShadowHeightProperty = Bindable.Create<SfBorder, double>(nameof(TopShadowHeight));
        public static readonly BindableProperty RightShadowWidthProperty = Bindable.Create<SfBorder, double>(nameof(RightShadowWidth));
        public static readonly BindableProperty BottomShadowHeightProperty = Bindable.Create<SfBorder, double>(nameof(BottomShadowHeight));

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public double LeftShadowWidth { get => (double)GetValue(LeftShadowWidthProperty); set => SetValue(LeftShadowWidthProperty, value); }
        public double TopShadowHeight { get => (double)GetValue(TopShadowHeightProperty); set => SetValue(TopShadowHeightProperty, value); }
        public double RightShadowWidth { get => (double)GetValue(RightShadowWidthProperty); set => SetValue(RightShadowWidthProperty, value); }
        public double BottomShadowHeight { get => (double)GetValue(BottomShadowHeightProperty); set => SetValue(BottomShadowHeightProperty, value); }
    }
}

namespace Syncfusion.XForms.Themes
{
    /// <summary>A control that brings its own theme resources.</summary>
    public interface IParentThemeElement
    {
        ResourceDictionary GetThemeDictionary();
    }

    public static class ThemeElement
    {
        private static readonly HashSet<string> Merged = new HashSet<string>();

        /// <summary>Merges the element's theme dictionary into the application's resources, once per key.</summary>
        public static void InitializeThemeResources(Element element, string key)
        {
            var resources = Application.Current?.Resources;
            if (resources == null || !(element is IParentThemeElement themed))
                return;
            lock (Merged)
            {
                if (!Merged.Add(key))
                    return;
            }
            resources.MergedDictionaries.Add(themed.GetThemeDictionary());
        }
    }
}

// Imported by the code, which uses nothing from it.
namespace Syncfusion.XForms.Effects
{
    public static class EffectsNamespace
    {
    }
}

namespace Syncfusion.XForms.Core
{
    public class CancelEventArgs : System.EventArgs
    {
        public bool Cancel { get; set; }
    }
}
