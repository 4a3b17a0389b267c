// Stand-in for the unavailable SkiaSharp.Views.WPF package, written from its callers here.
using System;
using SkiaSharp;

namespace SkiaSharp.Views.Desktop;

public class SKPaintSurfaceEventArgs : EventArgs
{
    public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
    {
        Surface = surface;
        Info = info;
    }

    public SKSurface Surface
    {
        get;
    }

    public SKImageInfo Info
    {
        get;
    }
}
