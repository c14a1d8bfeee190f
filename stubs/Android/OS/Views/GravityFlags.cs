// Stands in for the Android device/OS (Mono.Android): where content sits in a view. It is not the real thing.
using System;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Left = 3,
        CenterVertical = 16,
    }
}
