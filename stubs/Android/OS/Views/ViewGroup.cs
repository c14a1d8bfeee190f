// Stands in for the Android device/OS (Mono.Android): a view that holds other views. It is not the real thing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// A view holding child views in order; it is their parent.
    /// </summary>
    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => children.Count;

        /// <summary>
        /// The child at that position, or null when there is none.
        /// </summary>
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        /// <summary>
        /// Adds a child at the end. A view has one parent: one that already has another throws, as on a device.
        /// </summary>
        public virtual void AddView(View child)
        {
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            children.Add(child);
            child.Parent = this;
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view))
                view.Parent = null;
        }

        /// <summary>
        /// Whether a child has asked this view and those above it to leave the current gesture to it.
        /// </summary>
        bool DisallowsIntercept;

        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
            DisallowsIntercept = disallowIntercept;
            Parent?.RequestDisallowInterceptTouchEvent(disallowIntercept);
        }
    }
}
