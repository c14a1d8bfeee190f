/*
 * Checks two things about the bindings. Reading a constant twice yields the same managed object. A
 * newly constructed event gets its own non-zero handle.
 */
using Com.Jalralia.Ads;
using Com.Moat.Analytics.Mobile.Inm;
using Xunit;

namespace CalriNor.Tests
{
    /// <summary>
    /// 001_Com's bindings run through the stand-in Java runtime.
    /// </summary>
    public class ComBindingTests
    {
        [Fact]
        public void ConstantReadTwiceIsOnePeerAndNewEventGetsAHandle()
        {
            Assert.Same(VastErrorCode.NoError, VastErrorCode.NoError);
            Assert.NotSame(VastErrorCode.NoError, VastErrorCode.MediaPlayError);

            var adEvent = new MoatAdEvent(MoatAdEventType.AdEvtStart);

            Assert.NotEqual(System.IntPtr.Zero, adEvent.Handle);
            // The handle differs from that of the event type passed in, so the constructor made
            // its own object.
            Assert.NotEqual(MoatAdEventType.AdEvtStart.Handle, adEvent.Handle);
        }
    }
}
