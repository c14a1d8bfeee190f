// Stands in for the Android device's Java runtime (Mono.Android/JNI): who owns a JNI reference handed to a peer.
namespace Android.Runtime
{
    /// <summary>
    /// Whether a peer takes over the JNI reference it is given.
    /// </summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }
}
