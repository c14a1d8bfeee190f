// Stands in for the Android device's Java runtime (Mono.Android/JNI): the runtime's map between Java packages and
// managed types.
using System;
using System.Collections.Generic;

namespace Java.Interop
{
    /// <summary>
    /// Maps Java class names to managed types.
    /// </summary>
    public static class TypeManager
    {
        static readonly Dictionary<string, Converter<string, Type>> packageLookups = new Dictionary<string, Converter<string, Type>>();

        /// <summary>
        /// Records, for each Java package, the lookup that turns a Java class name of it into a managed type.
        /// </summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            if (packages.Length != lookups.Length)
                throw new ArgumentException("packages and lookups differ in length");
            lock (packageLookups) {
                for (int i = 0; i < packages.Length; i++)
                    packageLookups[packages[i]] = lookups[i];
            }
        }

        /// <summary>
        /// Finds the managed type name mapped to a Java class name in "java/class:Managed.Type" entries; null when
        /// none is.
        /// </summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            var prefix = javaType + ":";
            foreach (var mapping in mappings)
                if (mapping.StartsWith(prefix, StringComparison.Ordinal))
                    return mapping.Substring(prefix.Length);
            return null;
        }
    }
}
