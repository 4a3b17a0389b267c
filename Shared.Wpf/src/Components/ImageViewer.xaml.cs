/*
 * Shows the image given in Source using one of two child controls: a WPF image control for bitmap
 * paths and ImageSource values, and a SkiaSharp element that paints SVG files. Setting Source
 * decides which control is visible. For an SVG path it only invalidates the Skia element, whose
 * paint handler then loads the file from the application's resources, tints it with the Fill color
 * and centers it on the surface. Changing Fill only triggers a repaint, so the new tint shows
 * without touching visibility.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using SkiaSharp;
using Svg.Skia;
using SkiaSharp.Views.WPF;
using SkiaSharp.Views.Desktop;

namespace Shared.Wpf.Components;

public partial class ImageViewer : UserControl
{
    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register("Source", typeof(object), typeof(ImageViewer),
            new PropertyMetadata(null, OnSourceChanged));

    public static readonly DependencyProperty FillProperty =
        DependencyProperty.Register("Fill", typeof(Brush), typeof(ImageViewer),
            new PropertyMetadata(new SolidColorBrush(Colors.White), OnColorChanged));

    public object Source
    {
        get => GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }
    public Brush Fill
    {
        get => (Brush)GetValue(FillProperty);
        set => SetValue(FillProperty, value);
    }

    public ImageViewer()
    {
        InitializeComponent();
    }

    private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is ImageViewer viewer)
        {
            viewer.UpdateImageSource();
        }
    }

    private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is ImageViewer viewer)
        {
            viewer.SkElement.InvalidateVisual();
        }
    }

    /// <summary>
    /// Handles strings, ImageSource values and null; a Source of any other type leaves both
    /// controls' visibility and content as they were.
    /// </summary>
    private void UpdateImageSource()
    {
        if (Source is string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                this.imageControl.Visibility = Visibility.Collapsed;
                this.SkElement.Visibility = Visibility.Collapsed;
                return;
            }

            if (path.EndsWith(".svg", StringComparison.OrdinalIgnoreCase))
            {
                this.imageControl.Visibility = Visibility.Collapsed;
                this.SkElement.Visibility = Visibility.Visible;
                this.SkElement.InvalidateVisual();
            }
            else
            {
                this.SkElement.Visibility = Visibility.Collapsed;
                this.imageControl.Visibility = Visibility.Visible;
                this.imageControl.Source = new BitmapImage(new Uri("pack://application:,,,/;component" + path));
            }
        }
        else if (Source is ImageSource img)
        {
            this.SkElement.Visibility = Visibility.Collapsed;
            this.imageControl.Visibility = Visibility.Visible;
            this.imageControl.Source = img;
        }
        else if (Source == null)
        {
            this.imageControl.Visibility = Visibility.Collapsed;
            this.SkElement.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Runs on every repaint of the Skia element and loads and parses the SVG again each time.
    /// </summary>
    private void OnPaintSurface(object? sender, SKPaintSurfaceEventArgs e)
    {
        if (sender is not SKElement)
        {
            return;
        }

        if (Source is not string svgPath)
        {
            return;
        }

        var canvas = e.Surface.Canvas;
        // Clearing before the early returns below means an empty path, a non-solid Fill or a
        // failed load leaves a blank surface rather than the previous frame.
        canvas.Clear(SKColors.Transparent);

        if (string.IsNullOrEmpty(svgPath))
        {
            return;
        }

        // The svg is drawn in a single color, so only a solid brush can fill it.
        if (Fill is not SolidColorBrush solidFill)
        {
            return;
        }

        using var svg = new SKSvg();
        var packUri = new Uri($"pack://application:,,,/;component{svgPath}");

        // A resource that cannot be opened, or a file that throws while parsing, ends the paint
        // with the surface left cleared.
        try
        {
            var resourceInfo = Application.GetResourceStream(packUri);
            using var stream = resourceInfo.Stream;
            if (stream != null)
            {
                svg.Load(stream);
            }
            else
            {
                return;
            }
        }
        catch (Exception)
        {
            return;
        }

        if (svg.Picture == null)
        {
            return;
        }

        var wpfColor = solidFill.Color;
        // Create paint and set color filter to draw the svg with a single solid color.
        using var colorFilter = SKColorFilter.CreateBlendMode(wpfColor.ToSKColor(), SKBlendMode.SrcIn);
        // With SrcIn, the filter keeps each pixel's alpha from the SVG and replaces its color with
        // the Fill color, so shapes keep their antialiased edges.
        using var paint = new SKPaint
        {
            ColorFilter = colorFilter,
            IsAntialias = true
        };

        var canvasWidth = e.Info.Width;
        var canvasHeight = e.Info.Height;
        var scaleX = canvasWidth / svg.Picture.CullRect.Width;
        var scaleY = canvasHeight / svg.Picture.CullRect.Height;
        // Taking the smaller factor fits the whole picture inside the surface: a 50x50 picture on
        // a 200x100 surface gives scaleX 4 and scaleY 2, so scale is 2.
        var scale = Math.Min(scaleX, scaleY);
        var ratio = svg.Picture.CullRect.Height / svg.Picture.CullRect.Width;

        // Width is rounded to whole pixels and height follows from the aspect ratio; in the
        // example w = h = 100, so x = 50 and y = 0.
        var w = (float)Math.Round(svg.Picture.CullRect.Width * scale, 0);
        var h = w * ratio;

        float x = (canvasWidth - w) / 2;
        float y = (canvasHeight - h) / 2;
        
        // Create impact matrix to properly position svg.
        var scaleMatrix = SKMatrix.CreateScale(scale, scale);
        // Concat with the translation first applies the scale before the offset, so x and y are
        // measured in surface pixels rather than picture units.
        var matrix = SKMatrix.Concat(SKMatrix.CreateTranslation(x, y), scaleMatrix);

        // Draw svg on canvas.
        canvas.DrawPicture(svg.Picture, ref matrix, paint);
    }
}
