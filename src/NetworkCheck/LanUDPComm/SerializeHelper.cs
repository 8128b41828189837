using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace NetworkCheck.LanUDPComm
{
    /// <summary>
    /// 消息序列化（对象须标记[Serializable]）
    /// </summary>
    public class SerializeHelper
    {
        public static byte[] Serialize<T>(T obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Both ends must share the same serializable type; bytes that are not such a stream throw,
        /// and a different type throws InvalidCastException.
        /// </summary>
        public static T Deserialize<T>(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
