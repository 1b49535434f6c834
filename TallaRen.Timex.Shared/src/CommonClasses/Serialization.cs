using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// Values kept as bytes in the database (audit values): binary serialization of the object graph.
    /// </summary>
    public static class Serialization
    {
        public static byte[] SerializeData(object data)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, data);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The object; a SerializationException when the bytes name a type this program does not have.
        /// </summary>
        public static object DeserializeData(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
