// Stand-in for Java.Lang.Class of Mono.Android: names the managed type it was made from.
using System;

namespace Java.Lang
{
    /// <summary>
    /// A class object; here it carries the managed type given to FromType.
    /// </summary>
    public sealed class Class : Object
    {
        Class(Type type)
        {
            Type = type;
        }

        /// <summary>
        /// The managed type this class stands for.
        /// </summary>
        public Type Type { get; }

        public string Name
        {
            get { return Type == null ? null : Type.FullName; }
        }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }

        public override string ToString()
        {
            return "class " + Name;
        }
    }
}
