/*
 * Gives the abstract container a concrete type that can wrap an existing Java object handle, and
 * reports that type as ThresholdType.
 */
using System;
using Android.Runtime;

namespace Com.Jalralia.Ads
{
    [global::Android.Runtime.Register("com/jalralia/ads/NativeV2ScrollableContainer", DoNotGenerateAcw = true)]
    internal partial class NativeV2ScrollableContainerInvoker : NativeV2ScrollableContainer
    {
        public NativeV2ScrollableContainerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override global::System.Type ThresholdType
        {
            get { return typeof(NativeV2ScrollableContainerInvoker); }
        }
    }
}
