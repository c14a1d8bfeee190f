// Stands in for the Android device's Java runtime (Mono.Android/JNI): keeps members from the linker (no linker runs here).
using System;

namespace Android.Runtime
{
    /// <summary>
    /// Marks code the linker must keep.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }
}
