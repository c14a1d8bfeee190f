/*
 * Shows a bitmap that first fits and centres inside the view, then lets the user pinch-zoom
 * between a minimum and maximum scale and drag the zoomed image without exposing empty space past
 * its edges. OnMeasure computes the fitted scale, the centring margins and the pan limits.
 * ScaleListener and TouchListner then edit one shared Matrix, mode and saveScale, keeping the
 * translation within those limits. Each touch event goes to the scale detector before the drag
 * logic runs, and the resulting matrix is applied to ImageMatrix and redrawn. SetImageBitmap has
 * to supply the bitmap size before layout, because OnMeasure divides by it.
 */
namespace CalriNor.Droid
{
    using System;

    using Android.Content;
    using Android.Graphics;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    public class ImageViewTouchBase : ImageView
    {
        /// <summary>
        /// Single transform shared by both listeners and OnMeasure; every change is made to this
        /// object and then reassigned to ImageMatrix so the view uses it.
        /// </summary>
        public Matrix matrix = new Matrix();

        int mode = NONE;
        PointF last = new PointF();
        PointF start = new PointF();
        float minScale = 1f;
        float maxScale = 4f;
        /// <summary>
        /// Zoom relative to the fitted size: 1 means fit-to-view, and OnScale keeps it within
        /// minScale and maxScale.
        /// </summary>
        float saveScale = 1f;
        static int NONE = 0;
        static int DRAG = 1;
        public static int ZOOM = 2;
        static int CLICK = 3;
        float[] m;

        /// <summary>
        /// Half the empty margin left on each axis after fitting; used to centre the image and to
        /// size the pan limits.
        /// </summary>
        float redundantXSpace, redundantYSpace;

        float width, height;
        /// <summary>
        /// right and bottom are how far the translation may go negative on each axis, so
        /// translation X stays in [-right, 0] and Y in [-bottom, 0]; origWidth and origHeight are
        /// the fitted image size at saveScale 1.
        /// </summary>
        float right, bottom, origWidth, origHeight, bmWidth, bmHeight;

        ScaleGestureDetector mScaleDetector;
        Context context;

        private bool skipInvalidate;

        /// <summary>
        /// Swallows exactly one redraw after SkipInvalidate, then clears the flag so later calls
        /// redraw normally.
        /// </summary>
        public override void Invalidate()
        {
            if (this.skipInvalidate)
            {
                this.skipInvalidate = false;
                return;
            }

            base.Invalidate();
        }

        public void SkipInvalidate()
        {
            this.skipInvalidate = true;
        }

        public ImageViewTouchBase(Context context, IAttributeSet attr) : base(context, attr)
        {
            base.Clickable = true;
            this.context = context;
            mScaleDetector = new ScaleGestureDetector(context, new ScaleListener(this));
            // OnMeasure replaces this translate with SetScale once the view size is known.
            matrix.SetTranslate(1f, 1f);
            m = new float[9];
            ImageMatrix = matrix;
            // The Matrix scale type is needed for ImageMatrix to be honoured instead of a built-in
            // fit.
            SetScaleType(ScaleType.Matrix);
            this.SetOnTouchListener(new TouchListner(this));
        }

        public ImageViewTouchBase(Context context) : base(context)
        {
            base.Clickable = true;
            this.context = context;
            mScaleDetector = new ScaleGestureDetector(context, new ScaleListener(this));
            matrix.SetTranslate(1f, 1f);
            m = new float[9];
            ImageMatrix = matrix;
            SetScaleType(ScaleType.Matrix);
            this.SetOnTouchListener(new TouchListner(this));
        }

        class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
        {
            ImageViewTouchBase _Outer;
            public ScaleListener(ImageViewTouchBase Outer)
            {
                _Outer = Outer;
            }


            /// <summary>
            /// Marking the gesture as zoom lets the Move handler in TouchListner pan even at
            /// minimum scale.
            /// </summary>
            public override bool OnScaleBegin(ScaleGestureDetector detector)
            {
                _Outer.mode = ZOOM;
                return true;
            }

            public override bool OnScale(ScaleGestureDetector detector)
            {
                float mScaleFactor = detector.ScaleFactor;
                float origScale = _Outer.saveScale;
                // Clamps the accumulated scale and rescales this step's factor to match. Example:
                // saveScale 3.5 with factor 1.5 gives 5.25, which is capped to 4, so the applied
                // factor becomes 4 / 3.5 ≈ 1.14.
                _Outer.saveScale *= mScaleFactor;
                if (_Outer.saveScale > _Outer.maxScale)
                {
                    _Outer.saveScale = _Outer.maxScale;
                    mScaleFactor = _Outer.maxScale / origScale;
                }
                else if (_Outer.saveScale < _Outer.minScale)
                {
                    _Outer.saveScale = _Outer.minScale;
                    mScaleFactor = _Outer.minScale / origScale;
                }
                // Pan limits grow with zoom. With a 1000x800 view and a 100 px horizontal margin,
                // saveScale 2 gives right = 2000 - 1000 - 400 = 600.
                _Outer.right = _Outer.width * _Outer.saveScale - _Outer.width - (2 * _Outer.redundantXSpace * _Outer.saveScale);
                _Outer.bottom = _Outer.height * _Outer.saveScale - _Outer.height - (2 * _Outer.redundantYSpace * _Outer.saveScale);
                // While the scaled image still fits inside the view on either axis, zoom about the
                // view centre so it stays centred; otherwise zoom about the fingers' focus point.
                if (_Outer.origWidth * _Outer.saveScale <= _Outer.width || _Outer.origHeight * _Outer.saveScale <= _Outer.height)
                {
                    _Outer.matrix.PostScale(mScaleFactor, mScaleFactor, _Outer.width / 2, _Outer.height / 2);
                    // Only shrinking pulls the translation back here: vertically when the rounded
                    // width is still narrower than the view, otherwise horizontally.
                    if (mScaleFactor < 1)
                    {
                        _Outer.matrix.GetValues(_Outer.m);
                        float x = _Outer.m[Matrix.MtransX];
                        float y = _Outer.m[Matrix.MtransY];
                        if (mScaleFactor < 1)
                        {
                            if (Math.Round((double)(_Outer.origWidth * _Outer.saveScale)) < _Outer.width)
                            {
                                if (y < -_Outer.bottom)
                                    _Outer.matrix.PostTranslate(0, -(y + _Outer.bottom));
                                else if (y > 0)
                                    _Outer.matrix.PostTranslate(0, -y);
                            }
                            else
                            {
                                if (x < -_Outer.right)
                                    _Outer.matrix.PostTranslate(-(x + _Outer.right), 0);
                                else if (x > 0)
                                    _Outer.matrix.PostTranslate(-x, 0);
                            }
                        }
                    }
                }
                else
                {
                    _Outer.matrix.PostScale(mScaleFactor, mScaleFactor, detector.FocusX, detector.FocusY);
                    _Outer.matrix.GetValues(_Outer.m);
                    float x = _Outer.m[Matrix.MtransX];
                    float y = _Outer.m[Matrix.MtransY];
                    // After shrinking about the focus point, the translation may fall outside
                    // [-right, 0] or [-bottom, 0]; each axis is snapped back to the nearest limit.
                    if (mScaleFactor < 1)
                    {
                        if (x < -_Outer.right)
                            _Outer.matrix.PostTranslate(-(x + _Outer.right), 0);
                        else if (x > 0)
                            _Outer.matrix.PostTranslate(-x, 0);
                        if (y < -_Outer.bottom)
                            _Outer.matrix.PostTranslate(0, -(y + _Outer.bottom));
                        else if (y > 0)
                            _Outer.matrix.PostTranslate(0, -y);
                    }
                }
                return true;
            }

        }

        class TouchListner : Java.Lang.Object, IOnTouchListener
        {
            ImageViewTouchBase _Outer;
            public TouchListner(ImageViewTouchBase Outer)
            {
                _Outer = Outer;
            }


            /// <summary>
            /// Returning true consumes every event, so this view keeps receiving the Move and Up
            /// that follow a Down.
            /// </summary>
            public bool OnTouch(View v, MotionEvent e)
            {
                // The detector runs first so that any scale from this event is already in the
                // matrix when the current translation is read below.
                _Outer.mScaleDetector.OnTouchEvent(e);
                _Outer.matrix.GetValues(_Outer.m);
                float x = _Outer.m[Matrix.MtransX];
                float y = _Outer.m[Matrix.MtransY];
                PointF curr = new PointF(e.GetX(), e.GetY());

                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        _Outer.last.Set(e.GetX(), e.GetY());
                        _Outer.start.Set(_Outer.last);
                        _Outer.mode = DRAG;
                        break;
                    // A second finger switches to zoom mode and resets the pan anchor to the first
                    // pointer's position.
                    case MotionEventActions.PointerDown:
                        _Outer.last.Set(e.GetX(), e.GetY());
                        _Outer.start.Set(_Outer.last);
                        _Outer.mode = ZOOM;
                        break;
                    case MotionEventActions.Move:
                        // At minimum scale a one-finger drag does nothing, since the image already
                        // fits.
                        if (_Outer.mode == ZOOM || (_Outer.mode == DRAG && _Outer.saveScale > _Outer.minScale))
                        {
                            float deltaX = curr.X - _Outer.last.X;
                            float deltaY = curr.Y - _Outer.last.Y;
                            float scaleWidth = (float)Math.Round(_Outer.origWidth * _Outer.saveScale);
                            float scaleHeight = (float)Math.Round(_Outer.origHeight * _Outer.saveScale);
                            // Deltas are trimmed so the new translation stays in range, and an
                            // axis narrower than the view is locked. Example: x = -550, right =
                            // 600 and deltaX = -80 would give -630, so deltaX becomes -(x + right)
                            // = -50, landing on -600.
                            if (scaleWidth < _Outer.width)
                            {
                                deltaX = 0;
                                if (y + deltaY > 0)
                                    deltaY = -y;
                                else if (y + deltaY < -_Outer.bottom)
                                    deltaY = -(y + _Outer.bottom);
                            }
                            else if (scaleHeight < _Outer.height)
                            {
                                deltaY = 0;
                                if (x + deltaX > 0)
                                    deltaX = -x;
                                else if (x + deltaX < -_Outer.right)
                                    deltaX = -(x + _Outer.right);
                            }
                            else
                            {
                                if (x + deltaX > 0)
                                    deltaX = -x;
                                else if (x + deltaX < -_Outer.right)
                                    deltaX = -(x + _Outer.right);
                                if (y + deltaY > 0)
                                    deltaY = -y;
                                else if (y + deltaY < -_Outer.bottom)
                                    deltaY = -(y + _Outer.bottom);
                            }
                            _Outer.matrix.PostTranslate(deltaX, deltaY);
                            // The anchor moves only when a pan was applied.
                            _Outer.last.Set(curr.X, curr.Y);
                        }
                        break;
                    case MotionEventActions.Up:
                        _Outer.mode = NONE;
                        // A release within 3 px of the Down point on both axes (after truncation
                        // to int) counts as a tap and fires the view's click.
                        int xDiff = (int)Math.Abs(curr.X - _Outer.start.X);
                        int yDiff = (int)Math.Abs(curr.Y - _Outer.start.Y);
                        if (xDiff < CLICK && yDiff < CLICK)
                        {
                            _Outer.PerformClick();
                        }
                        break;
                    case MotionEventActions.PointerUp:
                        _Outer.mode = NONE;
                        break;
                }
                // Reassigning pushes the edited matrix to the view for every event, including ones
                // that changed nothing.
                _Outer.ImageMatrix = _Outer.matrix;
                _Outer.Invalidate();
                return true;
            }
        }
        /// <summary>
        /// Records the bitmap size that OnMeasure fits against.
        /// </summary>
        public override void SetImageBitmap(Bitmap bm)
        {
            base.SetImageBitmap(bm);
            bmWidth = bm.Width;
            bmHeight = bm.Height;
        }

        /// <summary>
        /// OnScale applies the new cap from the next scale step; the current saveScale is not
        /// reduced here.
        /// </summary>
        public void setMaxZoom(float x)
        {
            maxScale = x;
        }
        static int SWIPE_MIN_DISTANCE = 120;
        static int SWIPE_THRESHOLD_VELOCITY = 200;

        /// <summary>
        /// Flings are judged by horizontal travel in pixels and by speed: a leftward move over 120
        /// px faster than 200 px/s takes the first branch. Every branch returns false, so no fling
        /// is reported as handled.
        /// </summary>
        class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                if (e1.GetX() - e2.GetX() > SWIPE_MIN_DISTANCE && Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
                {
                    return false;
                }
                else if (e2.GetX() - e1.GetX() > SWIPE_MIN_DISTANCE)
                {
                    float val = Math.Abs(velocityX);
                    float val1 = SWIPE_THRESHOLD_VELOCITY;
                    return false;
                }
                return false;
            }

        }

        /// <summary>
        /// Each measure pass resets zoom to fit. Example: a 1000x800 view with a 500x500 bitmap
        /// gives scales 2 and 1.6. The smaller, 1.6, makes an 800x800 image and leaves 200 px
        /// horizontally, so redundantXSpace is 100 and the image shifts 100 px right.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            width = MeasureSpec.GetSize(widthMeasureSpec);
            height = MeasureSpec.GetSize(heightMeasureSpec);
            //Fit to screen.
            float xScale = width / bmWidth;
            float yScale = height / bmHeight;
            float scale = System.Math.Min(xScale, yScale);
            matrix.SetScale(scale, scale);

            ImageMatrix = matrix;
            saveScale = 1f;
            //Center the image
            redundantYSpace = (float)height - (scale * (float)bmHeight);
            redundantXSpace = (float)width - (scale * (float)bmWidth);
            redundantYSpace /= (float)2;
            redundantXSpace /= (float)2;

            matrix.PostTranslate(redundantXSpace, redundantYSpace);

            // At saveScale 1, right = -2 * redundantXSpace and bottom = -2 * redundantYSpace, so
            // the limits only turn positive after zooming in.
            origWidth = width - 2 * redundantXSpace;
            origHeight = height - 2 * redundantYSpace;
            right = width * saveScale - width - (2 * redundantXSpace * saveScale);
            bottom = height * saveScale - height - (2 * redundantYSpace * saveScale);
            ImageMatrix = matrix;
        }
    }
}
