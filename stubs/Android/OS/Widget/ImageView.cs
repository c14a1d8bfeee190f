// Stands in for the Android device/OS (Mono.Android): a view showing an image. It is not the real thing.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// An image, with the matrix that places it and how it is scaled.
    /// </summary>
    public class ImageView : View
    {
        readonly Matrix imageMatrix = new Matrix();
        ScaleType scaleType = ScaleType.FitCenter;

        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Drawable { get; private set; }

        /// <summary>
        /// The view's own matrix; setting copies the given one into it and redraws.
        /// </summary>
        public Matrix ImageMatrix
        {
            get => imageMatrix;
            set
            {
                imageMatrix.Set(value);
                Invalidate();
            }
        }

        /// <summary>
        /// Shows the bitmap; a null bitmap shows nothing.
        /// </summary>
        public virtual void SetImageBitmap(Bitmap bm)
        {
            Drawable = new BitmapDrawable(bm);
            Invalidate();
        }

        /// <summary>
        /// Shows the drawable of that resource id; 0 shows nothing.
        /// </summary>
        public void SetImageResource(int resId)
        {
            Drawable = resId == 0 ? null : Resources.GetDrawable(resId);
            Invalidate();
        }

        public void SetScaleType(ScaleType scaleType)
        {
            this.scaleType = scaleType;
        }

        /// <summary>
        /// How the image is fitted to the view; Matrix places it by ImageMatrix.
        /// </summary>
        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;

            ScaleType(string name)
            {
                this.name = name;
            }

            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");

            public static ScaleType Matrix { get; } = new ScaleType("MATRIX");

            public override string ToString() => name;
        }
    }
}
