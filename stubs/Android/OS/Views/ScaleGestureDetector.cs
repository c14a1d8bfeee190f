// Stands in for the Android device/OS (Mono.Android): pinch detection. It is not the real thing.
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    /// <summary>
    /// Finds pinches in a view's touches. A pinch takes two fingers; the touch events here carry one, so none
    /// starts: the focus follows the finger and the factor stays 1.
    /// </summary>
    public class ScaleGestureDetector : Java.Lang.Object
    {
        readonly IOnScaleGestureListener listener;

        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener)
        {
            this.listener = listener;
        }

        public float ScaleFactor { get; private set; } = 1;

        public float FocusX { get; private set; }

        public float FocusY { get; private set; }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            FocusX = e.GetX();
            FocusY = e.GetY();
            return true;
        }

        /// <summary>
        /// Hears a pinch begin, go on and end.
        /// </summary>
        public interface IOnScaleGestureListener : IJavaObject
        {
            bool OnScale(ScaleGestureDetector detector);

            bool OnScaleBegin(ScaleGestureDetector detector);

            void OnScaleEnd(ScaleGestureDetector detector);
        }

        /// <summary>
        /// A listener that takes every pinch and does nothing with it; subclasses override what they need.
        /// </summary>
        public class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
        {
            public virtual bool OnScale(ScaleGestureDetector detector) => false;

            public virtual bool OnScaleBegin(ScaleGestureDetector detector) => true;

            public virtual void OnScaleEnd(ScaleGestureDetector detector)
            {
            }
        }
    }
}
