/*
 * Renders ExtendedImageZoom with an ImageViewTouchBase as the native view and loads the bitmap
 * itself. OnElementChanged creates the view on first attachment and calls UpdateBitmap, which also
 * runs on every Source change. UpdateBitmap loads the image asynchronously through
 * GetImageFromImageSource and applies the result only if the element, its source and this renderer
 * are all still current. Dispose recycles the displayed bitmap once, and every handler swallows
 * exceptions.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using CalriNor;
using CalriNor.Droid;
using CalriNor.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedImageZoom), typeof(ExtendedImageZoomRenderer))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedImageZoomRenderer : ViewRenderer<Image, ImageView>
    {
        /// <summary>
        /// Set by the first Dispose call. It blocks a second disposal and stops a pending load from
        /// touching the view after disposal.
        /// </summary>
        bool _isDisposed;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_isDisposed)
                    return;

                _isDisposed = true;

                if (disposing && Control != null)
                {
                    var bitmapDrawable = Control.Drawable as BitmapDrawable;
                    if (bitmapDrawable != null)
                    {
                        var bitmap = bitmapDrawable.Bitmap;
                        if (bitmap != null)
                        {
                            // Recycle frees the bitmap's pixel memory before the managed wrapper
                            // is released.
                            bitmap.Recycle();
                            bitmap.Dispose();
                        }
                    }
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            try
            {
                base.OnElementChanged(e);

                // A null old element means this renderer has no native view yet; when an element
                // is swapped, the existing view is reused.
                if (e.OldElement == null)
                {
                    var imageView = new ImageViewTouchBase(Context);
                    SetNativeControl(imageView);
                }

                // Passing the old element lets UpdateBitmap skip reloading when both elements
                // share the same source.
                UpdateBitmap(e.OldElement);
            }
            catch
            {
            }
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                base.OnElementPropertyChanged(sender, e);

                if (e.PropertyName == Image.SourceProperty.PropertyName)
                {
                    UpdateBitmap();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// This is async void, so callers do not wait for the load, and its exceptions stay inside
        /// the try here.
        /// </summary>
        private async void UpdateBitmap(Image previous = null)
        {
            try
            {
                Android.Graphics.Bitmap bitmap = null;
                var imgsrc = Element.Source;

                if (previous == null || !Equals(previous.Source, Element.Source))
                {
                    ((ImageViewTouchBase)Control).SkipInvalidate();
                    // Clears the view to a transparent colour resource so the previous image is
                    // not shown while the new one loads.
                    Control.SetImageResource(global::Android.Resource.Color.Transparent);

                    if (imgsrc != null)
                    {
                        try
                        {
                            bitmap = await GetImageFromImageSource(imgsrc, Context);
                        }
                        catch (TaskCanceledException)
                        {
                        }
                        catch (IOException)
                        {
                        }
                        catch (NotImplementedException)
                        {
                        }
                    }

                    // Drops a stale result. If Source changed from A to B while A was loading, A's
                    // completion finds that Element.Source is B and leaves the view alone.
                    if (Element != null && Equals(Element.Source, imgsrc) && !_isDisposed)
                    {
                        Control.SetImageBitmap(bitmap);

                        // Only the managed wrapper is disposed here; Recycle is not called,
                        // because the view is now drawing this bitmap.
                        if (bitmap != null)
                            bitmap.Dispose();

                        ((IVisualElementController)Element).NativeSizeChanged();
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Picks the Xamarin.Forms handler that matches the source type: file, stream or URI. Any
        /// other type, or any failure while loading, yields null.
        /// </summary>
        private async Task<Android.Graphics.Bitmap> GetImageFromImageSource(ImageSource imageSource, Context context)
        {
            Android.Graphics.Bitmap originalBitmap = null;

            try
            {
                IImageSourceHandler handler;

                if (imageSource is FileImageSource)
                {
                    handler = new FileImageSourceHandler();
                }
                else if (imageSource is StreamImageSource)
                {
                    handler = new StreamImagesourceHandler();
                }
                else
                {
                    if (!(imageSource is UriImageSource))
                        return originalBitmap;
                    handler = new ImageLoaderSourceHandler();
                }

                originalBitmap = await handler.LoadImageAsync(imageSource, context);
            }
            catch
            {
            }
            return originalBitmap;
        }
    }
}
