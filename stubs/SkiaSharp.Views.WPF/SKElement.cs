// Stand-in for the unavailable SkiaSharp.Views.WPF package, written from its callers here.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SkiaSharp;
using SkiaSharp.Views.Desktop;

namespace SkiaSharp.Views.WPF;

public class SKElement : FrameworkElement
{
    public event EventHandler<SKPaintSurfaceEventArgs>? PaintSurface;

    protected override void OnRender(DrawingContext drawingContext)
    {
        base.OnRender( drawingContext );

        // Sizes the surface in unscaled device-independent units; SkiaSharp's SKElement multiplies
        // by the display DPI unless IgnorePixelScaling is set.
        int width = (int)ActualWidth;
        int height = (int)ActualHeight;

        if ( width <= 0 || height <= 0 )
        {
            return;
        }

        WriteableBitmap bitmap = new (width, height, 96, 96, PixelFormats.Pbgra32, null);
        SKImageInfo info = new (width, height, SKColorType.Bgra8888, SKAlphaType.Premul);

        bitmap.Lock();

        using ( SKSurface surface = SKSurface.Create( info, bitmap.BackBuffer, bitmap.BackBufferStride ) )
        {
            PaintSurface?.Invoke( this, new SKPaintSurfaceEventArgs( surface, info ) );
            surface.Canvas.Flush();
        }

        bitmap.AddDirtyRect( new Int32Rect( 0, 0, width, height ) );
        bitmap.Unlock();

        drawingContext.DrawImage( bitmap, new Rect( 0, 0, ActualWidth, ActualHeight ) );
    }
}
