/*
 * Lets the enum wrapper be built around an existing Java reference, with the transfer mode
 * deciding who owns that reference.
 */
using System;
using Android.Runtime;

namespace Com.Jalralia.Ads
{
    public abstract partial class NativeV2ScrollableContainer
    {
        public sealed partial class TYPE : global::Java.Lang.Enum {
            internal TYPE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

        }
    }
}
