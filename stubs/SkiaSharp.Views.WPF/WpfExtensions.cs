// Stand-in for the unavailable SkiaSharp.Views.WPF package, written from its callers here.
using System.Windows.Media;
using SkiaSharp;

namespace SkiaSharp.Views.WPF;

public static class WpfExtensions
{
    public static SKColor ToSKColor(this Color color)
    {
        return new SKColor( color.R, color.G, color.B, color.A );
    }
}
