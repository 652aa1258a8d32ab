// Stand-in for Java.Interop.JniArgumentValue: one argument of a JNI call, kept as its raw value.
using System;

namespace Java.Interop
{
    /// <summary>
    /// Unlike the public struct, which overlays each kind in a union and also takes sbyte, char and
    /// short, this stub keeps every value in one long.
    /// </summary>
    public struct JniArgumentValue
    {
        readonly long value;

        public JniArgumentValue(bool value)
        {
            this.value = value ? 1 : 0;
        }

        public JniArgumentValue(int value)
        {
            this.value = value;
        }

        public JniArgumentValue(long value)
        {
            this.value = value;
        }

        public JniArgumentValue(float value)
        {
            this.value = BitConverter.SingleToInt32Bits(value);
        }

        public JniArgumentValue(double value)
        {
            this.value = BitConverter.DoubleToInt64Bits(value);
        }

        public JniArgumentValue(IntPtr value)
        {
            this.value = (long)value;
        }

        public JniArgumentValue(JniObjectReference value)
        {
            this.value = (long)value.Handle;
        }

        public JniArgumentValue(IJavaPeerable value)
        {
            this.value = value == null ? 0 : (long)value.PeerReference.Handle;
        }
    }
}
