// Stands in for the Android device/OS (Mono.Android): audio and video playback. It is not the real thing.
namespace Android.Media
{
    /// <summary>
    /// A player of audio and video.
    /// </summary>
    public class MediaPlayer : Java.Lang.Object
    {
    }
}
