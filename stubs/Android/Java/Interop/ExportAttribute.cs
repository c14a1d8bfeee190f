// Stands in for the Android device's Java runtime (Mono.Android/JNI): exports a managed method to Java under a name.
using System;

namespace Java.Interop
{
    /// <summary>
    /// Makes a managed method callable from Java under the given name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
