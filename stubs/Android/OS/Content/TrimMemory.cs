// Stands in for the Android device/OS (Mono.Android): how short of memory the device is. It is not the real thing.
namespace Android.Content
{
    /// <summary>
    /// The levels of OnTrimMemory.
    /// </summary>
    public enum TrimMemory
    {
        RunningModerate = 5,
        RunningLow = 10,
        RunningCritical = 15,
        UiHidden = 20,
        Background = 40,
        Moderate = 60,
        Complete = 80,
    }
}
