// Stand-in for Android.Runtime.JNIEnv and JNINativeWrapper of Mono.Android. No Java VM is reached: every call returns the default of its type.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// The JNI calls the bindings make. With no Java VM, lookups give zero handles, calls give default
    /// results, and strings made here come back as null.
    /// </summary>
    public static class JNIEnv
    {
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            return IntPtr.Zero;
        }

        public static IntPtr GetObjectClass(IntPtr jobject)
        {
            return IntPtr.Zero;
        }

        public static string GetClassNameFromInstance(IntPtr jobject)
        {
            return null;
        }

        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
        {
            return false;
        }

        public static IntPtr NewGlobalRef(IntPtr jobject)
        {
            return jobject;
        }

        public static void DeleteGlobalRef(IntPtr jobject)
        {
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
        }

        public static IntPtr NewString(string text)
        {
            return IntPtr.Zero;
        }

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            return null;
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : value.Handle;
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
        }

        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
        }

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod)
        {
            return 0;
        }

        public static unsafe int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            return 0;
        }

        public static float CallFloatMethod(IntPtr jobject, IntPtr jmethod)
        {
            return 0;
        }

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod)
        {
            return false;
        }

        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            return false;
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod)
        {
            return IntPtr.Zero;
        }

        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            return IntPtr.Zero;
        }
    }

    /// <summary>
    /// Wraps a marshal delegate for registration with Java; with no Java VM the delegate is used as it is.
    /// </summary>
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }
}
