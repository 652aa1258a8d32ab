// Stand-in for Android.Runtime.JValue of Mono.Android: one JNI call argument, kept as its raw value.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// Every kind is kept in one long; the public struct overlays them in a union and also takes
    /// sbyte, char and short.
    /// </summary>
    public struct JValue
    {
        readonly long value;

        public JValue(bool value)
        {
            this.value = value ? 1 : 0;
        }

        public JValue(int value)
        {
            this.value = value;
        }

        public JValue(long value)
        {
            this.value = value;
        }

        public JValue(float value)
        {
            this.value = BitConverter.SingleToInt32Bits(value);
        }

        public JValue(double value)
        {
            this.value = BitConverter.DoubleToInt64Bits(value);
        }

        public JValue(IntPtr value)
        {
            this.value = (long)value;
        }

        public JValue(IJavaObject value)
        {
            this.value = value == null ? 0 : (long)value.Handle;
        }
    }
}
