// Stands in for the Android device's Java runtime (Mono.Android/JNI). There is no Java VM here: this keeps a table of
// Java object handles so bound code runs through. Classes are found by name, created objects get new handles, static
// fields get one handle per class and field name, set fields read back, strings round-trip; calls into Java code that
// only the real library could run answer null or 0.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Android.Runtime
{
    /// <summary>
    /// The JNI calls bound code makes, over a table of Java object handles.
    /// </summary>
    public static class JNIEnv
    {
        /// <summary>
        /// One Java object: its class name, its value (string text, class name, map contents), its instance fields
        /// and the managed peer that wraps it.
        /// </summary>
        sealed class JavaInstance
        {
            public string ClassName;
            public object Value;
            public Dictionary<IntPtr, IntPtr> Fields = new Dictionary<IntPtr, IntPtr>();
            public IJavaObject Peer;
            public bool Held;
        }

        static readonly object gate = new object();
        static long lastHandle = 0x1000;
        static readonly Dictionary<IntPtr, JavaInstance> objects = new Dictionary<IntPtr, JavaInstance>();
        static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr>();
        static readonly Dictionary<string, IntPtr> memberIds = new Dictionary<string, IntPtr>();
        static readonly Dictionary<IntPtr, string[]> members = new Dictionary<IntPtr, string[]>();
        static readonly Dictionary<string, IntPtr> staticFields = new Dictionary<string, IntPtr>();

        static IntPtr Add(string className, object value, bool held)
        {
            var handle = new IntPtr(++lastHandle);
            objects[handle] = new JavaInstance { ClassName = className, Value = value, Held = held };
            return handle;
        }

        static JavaInstance Get(IntPtr handle)
        {
            if (!objects.TryGetValue(handle, out var instance))
                throw new ArgumentException("Not a live Java object handle: 0x" + handle.ToString("x"));
            return instance;
        }

        /// <summary>
        /// Looks a class up by its JNI name once; later calls return the cached handle.
        /// </summary>
        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle != IntPtr.Zero)
                return cachedJniClassHandle;
            lock (gate) {
                if (!classes.TryGetValue(classname, out var handle))
                    classes[classname] = handle = Add("java/lang/Class", classname, true);
                cachedJniClassHandle = handle;
                return handle;
            }
        }

        static IntPtr MemberId(string kind, IntPtr kls, string name, string signature)
        {
            lock (gate) {
                var className = (string)Get(kls).Value;
                var key = kind + " " + className + "." + name + signature;
                if (!memberIds.TryGetValue(key, out var id)) {
                    memberIds[key] = id = new IntPtr(++lastHandle);
                    members[id] = new[] { className, name, signature };
                }
                return id;
            }
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => MemberId("method", kls, name, signature);
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => MemberId("static method", kls, name, signature);
        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) => MemberId("field", kls, name, signature);
        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => MemberId("static field", kls, name, signature);

        /// <summary>
        /// A static object field (an enum constant, say) is one object per class and field name, of the field's type.
        /// </summary>
        public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID)
        {
            lock (gate) {
                var member = members[jfieldID];
                var key = member[0] + "." + member[1];
                if (!staticFields.TryGetValue(key, out var handle)) {
                    var signature = member[2];
                    var type = signature.StartsWith("L") ? signature.Substring(1, signature.Length - 2) : signature;
                    staticFields[key] = handle = Add(type, null, true);
                }
                return handle;
            }
        }

        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID)
        {
            lock (gate)
                return Get(jobject).Fields.TryGetValue(jfieldID, out var value) ? value : IntPtr.Zero;
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val)
        {
            lock (gate) {
                Get(jobject).Fields[jfieldID] = val;
                if (val != IntPtr.Zero)
                    Get(val).Held = true;
            }
        }

        // Method bodies live in the Java library, which is the host and is not here: object calls answer null, numbers 0.
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => IntPtr.Zero;
        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;
        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod) => 0;
        public static long CallNonvirtualLongMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => 0;
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;
        public static unsafe IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => IntPtr.Zero;

        public static IntPtr NewString(string text)
        {
            if (text == null)
                return IntPtr.Zero;
            lock (gate)
                return Add("java/lang/String", text, false);
        }

        /// <summary>
        /// Reads a Java string; a transferred reference is released afterwards.
        /// </summary>
        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            if (value == IntPtr.Zero)
                return null;
            string text;
            lock (gate)
                text = (string)Get(value).Value;
            if (transfer != JniHandleOwnership.DoNotTransfer)
                DeleteLocalRef(value);
            return text;
        }

        /// <summary>
        /// Drops a reference: the object goes when no peer wraps it and no field or class holds it.
        /// </summary>
        public static void DeleteLocalRef(IntPtr jobject)
        {
            lock (gate) {
                if (objects.TryGetValue(jobject, out var instance) && instance.Peer == null && !instance.Held)
                    objects.Remove(jobject);
            }
        }

        /// <summary>
        /// Copies a Java array into a managed one. This table never holds arrays (they only come from the library), so
        /// only a null array can arrive.
        /// </summary>
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            if (array_ptr == IntPtr.Zero)
                return null;
            throw new ArgumentException("Not a Java array handle: 0x" + array_ptr.ToString("x"));
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        /// <summary>
        /// Allocates an instance of a managed subclass: its Java class is the one its [Register] names, else the
        /// generated one named after the managed type.
        /// </summary>
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters)
        {
            var register = type.GetCustomAttribute<RegisterAttribute>(false);
            lock (gate)
                return Add(register != null ? register.Name : type.FullName.Replace('.', '/'), null, false);
        }

        public static unsafe IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters)
            => StartCreateInstance(type, jniCtorSignature);

        public static IntPtr StartCreateInstance(IntPtr jniClass, IntPtr constructorId, params JValue[] constructorParameters)
        {
            lock (gate)
                return Add((string)Get(jniClass).Value, null, false);
        }

        public static unsafe IntPtr StartCreateInstance(IntPtr jniClass, IntPtr constructorId, JValue* constructorParameters)
            => StartCreateInstance(jniClass, constructorId);

        // The constructor bodies are the library's Java code, which is the host: the allocated object stays as it is.
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { }
        public static unsafe void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jniClass, IntPtr constructorId, params JValue[] constructorParameters) { }
        public static unsafe void FinishCreateInstance(IntPtr instance, IntPtr jniClass, IntPtr constructorId, JValue* constructorParameters) { }

        /// <summary>
        /// A new Java object holding a managed value (a map's contents).
        /// </summary>
        internal static IntPtr NewObject(string className, object value)
        {
            lock (gate)
                return Add(className, value, false);
        }

        internal static object GetValue(IntPtr handle)
        {
            lock (gate)
                return Get(handle).Value;
        }

        internal static IJavaObject GetPeer(IntPtr handle)
        {
            lock (gate)
                return objects.TryGetValue(handle, out var instance) ? instance.Peer : null;
        }

        /// <summary>
        /// Ties a peer to its handle; the first peer of an object stays its peer.
        /// </summary>
        internal static void RegisterPeer(IntPtr handle, IJavaObject peer)
        {
            lock (gate) {
                if (!objects.TryGetValue(handle, out var instance))
                    objects[handle] = instance = new JavaInstance();
                if (instance.Peer == null)
                    instance.Peer = peer;
            }
        }

        internal static void UnregisterPeer(IntPtr handle, IJavaObject peer)
        {
            lock (gate) {
                if (objects.TryGetValue(handle, out var instance) && instance.Peer == peer) {
                    instance.Peer = null;
                    if (!instance.Held)
                        objects.Remove(handle);
                }
            }
        }

        /// <summary>
        /// Makes a new peer of T for a handle; an abstract class or interface is wrapped by its Invoker.
        /// </summary>
        internal static T CreatePeer<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            var type = typeof(T);
            if (type.IsAbstract || type.IsInterface)
                type = type.Assembly.GetType(type.FullName + "Invoker")
                    ?? throw new NotSupportedException("Unable to find Invoker for type '" + typeof(T).FullName + "'.");
            return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
        }
    }
}
