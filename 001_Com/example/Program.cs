/*
 * Exercises the binding from managed code and prints each Java handle it gets. It reads enum-like
 * constants and uses ReferenceEquals to see whether two reads of one constant, or two different
 * constants, return the same wrapper object. It then builds an ad event and asks the SDK's factory
 * for a video tracker, stopping early when no factory comes back.
 */
using System;
using Com.Jalralia.Ads;
using Com.Moat.Analytics.Mobile.Inm;

namespace ComExample
{
    /// <summary>
    /// Uses the binding's public surface: enum constants, a new ad event and the tracker factory.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            var noError = VastErrorCode.NoError;
            var noErrorAgain = VastErrorCode.NoError;
            var mediaPlayError = VastErrorCode.MediaPlayError;
            // ReferenceEquals compares the managed wrappers, not the Java objects, so true means
            // both reads returned one wrapper instance.
            Console.WriteLine("VastErrorCode.NoError read twice, same peer: " + ReferenceEquals(noError, noErrorAgain) + " (handle 0x" + noError.Handle.ToString("x") + ")");
            Console.WriteLine("VastErrorCode.NoError vs MediaPlayError, same peer: " + ReferenceEquals(noError, mediaPlayError) + " (handle 0x" + mediaPlayError.Handle.ToString("x") + ")");

            var start = MoatAdEventType.AdEvtStart;
            var paused = MoatAdEventType.AdEvtPaused;
            Console.WriteLine("MoatAdEventType.AdEvtStart read twice, same peer: " + ReferenceEquals(start, MoatAdEventType.AdEvtStart) + " (handle 0x" + start.Handle.ToString("x") + ")");
            Console.WriteLine("MoatAdEventType.AdEvtStart vs AdEvtPaused, same peer: " + ReferenceEquals(start, paused) + " (handle 0x" + paused.Handle.ToString("x") + ")");

            var adEvent = new MoatAdEvent(start);
            Console.WriteLine("new MoatAdEvent(AdEvtStart): handle 0x" + adEvent.Handle.ToString("x"));

            // Create wraps whatever Java's static create returns, so a null Java result arrives
            // here as null.
            var factory = MoatFactory.Create();
            if (factory == null) {
                Console.WriteLine("MoatFactory.Create(): null, so no tracker (the factory comes from the ad SDK, which is not on this machine)");
                return;
            }
            // CreateNativeVideoTracker is abstract, so it needs the instance checked above.
            var tracker = factory.CreateNativeVideoTracker("partner-code");
            Console.WriteLine("MoatFactory.Create().CreateNativeVideoTracker(): " + (tracker == null ? "null" : "tracker 0x" + tracker.Handle.ToString("x")));
        }
    }
}
