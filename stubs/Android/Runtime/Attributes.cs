// Stand-in for the binding attributes of Mono.Android: RegisterAttribute, GeneratedEnumAttribute and AnnotationAttribute.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// Ties a managed type or member to its Java name, signature and connector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; }

        public string Connector { get; }

        public bool DoNotGenerateAcw { get; set; }

        public int ApiSince { get; set; }
    }

    /// <summary>
    /// Marks an int parameter or result that the binding turned into an enum.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a managed attribute made from the Java annotation of the given name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class AnnotationAttribute : Attribute
    {
        public AnnotationAttribute(string javaQualifiedName)
        {
            JavaQualifiedName = javaQualifiedName;
        }

        public string JavaQualifiedName { get; }
    }
}
