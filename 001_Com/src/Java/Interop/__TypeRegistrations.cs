/*
 * Registers an empty set of Java package mappings with TypeManager and maps a Java type name to a
 * .NET Type.
 */
using System;
using Android.Runtime;

namespace Java.Interop {

	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages (
					new string[] {
					},
					new global::System.Converter<string, global::System.Type> [] {
					});
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var t = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			// No mapping returns null here rather than passing null on to Type.GetType.
			if (t == null)
				return null;
			return Type.GetType (t);
		}
	}
}
