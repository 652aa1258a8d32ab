// Stand-in for Java.Lang.ICharSequence and Java.Lang.String of Mono.Android: a Java string that holds a .NET string.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// A readable run of characters, as Java's CharSequence.
    /// </summary>
    public interface ICharSequence : IJavaObject
    {
        char CharAt(int index);

        int Length();

        ICharSequence SubSequenceFormatted(int start, int end);
    }

    /// <summary>
    /// An immutable Java string wrapping the .NET string it was made from.
    /// </summary>
    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value ?? "";
        }

        public char CharAt(int index)
        {
            return value[index];
        }

        public int Length()
        {
            return value.Length;
        }

        public ICharSequence SubSequenceFormatted(int start, int end)
        {
            return new String(value.Substring(start, end - start));
        }

        public override string ToString()
        {
            return value;
        }
    }
}
