// Stands in for the Android device/OS (Mono.Android): a view on screen. It is not the real thing.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// A rectangle on screen: where it was laid out, how far its content is scrolled, its padding and background,
    /// and the touches and clicks it gets. Nothing is drawn.
    /// </summary>
    public class View : Java.Lang.Object
    {
        readonly Context context;
        IOnTouchListener touchListener;
        ViewTreeObserver viewTreeObserver;

        public View(Context context)
        {
            this.context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context => context;

        public Resources Resources => context?.Resources;

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Right { get; private set; }

        public int Bottom { get; private set; }

        public int Width => Right - Left;

        public int Height => Bottom - Top;

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        public int ScrollX { get; private set; }

        public int ScrollY { get; private set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public int MinimumWidth { get; private set; }

        public Drawable Background { get; private set; }

        /// <summary>
        /// The view group this view was added to.
        /// </summary>
        public IViewParent Parent { get; internal set; }

        public ViewTreeObserver ViewTreeObserver => viewTreeObserver ?? (viewTreeObserver = new ViewTreeObserver());

        public bool HorizontalScrollBarEnabled { get; set; }

        public bool VerticalScrollBarEnabled { get; set; }

        public bool Clickable { get; set; }

        /// <summary>
        /// The token of the window of the activity the view belongs to.
        /// </summary>
        public IBinder WindowToken => (context as App.Activity)?.Window.Token;

        public event EventHandler Click;

        /// <summary>
        /// Raises Click; false when nothing listens.
        /// </summary>
        public virtual bool PerformClick()
        {
            var handler = Click;
            if (handler == null)
                return false;
            handler(this, EventArgs.Empty);
            return true;
        }

        public void SetOnTouchListener(IOnTouchListener l)
        {
            touchListener = l;
        }

        /// <summary>
        /// A touch goes to the touch listener first; if it does not take it, to OnTouchEvent.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && touchListener.OnTouch(this, e))
                return true;
            return OnTouchEvent(e);
        }

        /// <summary>
        /// A clickable view takes every touch and is clicked when the finger lifts.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (Clickable && e.Action == MotionEventActions.Up)
                PerformClick();
            return Clickable;
        }

        protected virtual void OnWindowVisibilityChanged([GeneratedEnum] ViewStates visibility)
        {
        }

        /// <summary>
        /// Asks for the view to be drawn again; nothing is drawn here.
        /// </summary>
        public virtual void Invalidate()
        {
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <summary>
        /// Takes the size the specs give, or the minimum width where they give none.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Unspecified ? MinimumWidth : MeasureSpec.GetSize(widthMeasureSpec),
                MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Unspecified ? 0 : MeasureSpec.GetSize(heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        /// <summary>
        /// Places the view at these pixel edges, relative to its parent.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        /// <summary>
        /// Scrolls the content to this offset; a change is reported to OnScrollChanged and the ViewTreeObserver.
        /// </summary>
        public void ScrollTo(int x, int y)
        {
            if (x == ScrollX && y == ScrollY)
                return;
            int oldX = ScrollX, oldY = ScrollY;
            ScrollX = x;
            ScrollY = y;
            OnScrollChanged(x, y, oldX, oldY);
            viewTreeObserver?.DispatchOnScrollChanged();
        }

        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>
        /// Start and end are left and right: the device reads left to right.
        /// </summary>
        public void SetPaddingRelative(int start, int top, int end, int bottom)
        {
            SetPadding(start, top, end, bottom);
        }

        public void SetMinimumWidth(int minWidth)
        {
            MinimumWidth = minWidth;
        }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void SetBackgroundDrawable(Drawable background)
        {
            Background = background;
        }

        /// <summary>
        /// The drawable of that resource id becomes the background; 0 removes it.
        /// </summary>
        public void SetBackgroundResource(int resid)
        {
            Background = resid == 0 ? null : Resources.GetDrawable(resid);
        }

        /// <summary>
        /// Hears the touches of a view before the view does.
        /// </summary>
        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        /// <summary>
        /// A size and a mode packed in one int, as parents hand them to OnMeasure.
        /// </summary>
        public static class MeasureSpec
        {
            const int ModeMask = unchecked((int)0xC0000000);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
        }
    }
}
