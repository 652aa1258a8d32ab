// Stand-in for Java.Interop.JniPeerMembers and its method tables. No Java VM is reached: every call returns the default of its type.
using System;

namespace Java.Interop
{
    /// <summary>
    /// The Java class and managed type of a binding, with the tables its generated members call through.
    /// </summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods();
            StaticMethods = new JniStaticMethods();
        }

        public string JniPeerTypeName { get; }

        public Type ManagedPeerType { get; }

        public JniType JniPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }
    }

    /// <summary>
    /// A Java class by its JNI name; with no Java VM its reference is null.
    /// </summary>
    public sealed class JniType
    {
        public JniType(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public JniObjectReference PeerReference
        {
            get { return default(JniObjectReference); }
        }
    }

    /// <summary>
    /// Instance calls on a Java object; each returns the default of its result type.
    /// </summary>
    public sealed class JniInstanceMethods
    {
        public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            return default(JniObjectReference);
        }

        public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
        {
        }

        public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
        }

        public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return false;
        }

        public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return 0;
        }

        public unsafe long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return 0;
        }

        public unsafe float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return 0;
        }

        public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return default(JniObjectReference);
        }
    }

    /// <summary>
    /// Static calls on a Java class; each returns the default of its result type.
    /// </summary>
    public sealed class JniStaticMethods
    {
        public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters)
        {
        }

        public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
        {
            return default(JniObjectReference);
        }
    }
}
