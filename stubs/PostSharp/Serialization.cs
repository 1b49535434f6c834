// Stand-in for PostSharp's aspect serialization types (PostSharp.Serialization). No weaver exists here, so no
// aspect is ever serialized; the types let an aspect's serializer compile.
using System;

namespace PostSharp.Serialization
{
    /// <summary>
    /// Names the serializer that stores and rebuilds the marked type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class SerializerAttribute : Attribute
    {
        public SerializerAttribute(Type serializerType)
        {
            this.SerializerType = serializerType;
        }

        public Type SerializerType { get; }
    }

    /// <summary>
    /// Serializer of a reference type: its constructor arguments and its fields.
    /// </summary>
    public abstract class ReferenceTypeSerializer
    {
        public abstract object CreateInstance(Type type, IArgumentsReader constructorArguments);

        public abstract void SerializeObject(object obj, IArgumentsWriter constructorArguments,
            IArgumentsWriter initializationArguments);

        public abstract void DeserializeFields(object obj, IArgumentsReader initializationArguments);
    }

    /// <summary>
    /// Marks an aspect whose fields the weaver serializes into the woven assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class PSerializableAttribute : Attribute
    {
    }

    /// <summary>
    /// Where a serializer writes values.
    /// </summary>
    public interface IArgumentsWriter
    {
    }

    /// <summary>
    /// Where a serializer reads values from.
    /// </summary>
    public interface IArgumentsReader
    {
    }

    /// <summary>
    /// Passed to the constructor that deserialization calls.
    /// </summary>
    public sealed class PortableFormatterConstructorContext
    {
    }
}
