// Stands in for the Android device's Java runtime (Mono.Android/JNI): marks a parameter that carries a bound Java int constant.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// Marks a parameter or return value whose enum type was generated from Java int constants.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
