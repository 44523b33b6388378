/*
 * Reads protobuf-net messages from a byte range or a whole file, and writes one to a file with the
 * default type model. A read that fails on malformed or short data is logged and gives null, but
 * file errors still throw.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System.IO;
using UnityEngine;

namespace renrivel
{
	/// <summary>
	/// Protobuf reading and writing of the game's data; data that does not read gives null.
	/// </summary>
	public class ProtobufHelper
	{
		public static T DeSerializeProtoMsg<T>(byte[] data, int offset, int length) where T : class
		{
			try
			{
				using (MemoryStream stream = new MemoryStream(data, offset, length))
				{
					return Serializer.Deserialize<T>(stream);
				}
			}
			catch (ProtoException e)
			{
				Debug.Log("protobuf read failed:" + e.Message);
				return null;
			}
			catch (EndOfStreamException e)
			{
				Debug.Log("protobuf read failed:" + e.Message);
				return null;
			}
		}

		public static T DeSerializeProto<T>(string file) where T : class
		{
			byte[] data = File.ReadAllBytes(file);
			return DeSerializeProtoMsg<T>(data, 0, data.Length);
		}

		public static void SerializeToFile(string file, object message)
		{
			// File.Create empties an existing file first, so its old contents are gone even if
			// serializing then fails.
			using (FileStream stream = File.Create(file))
			{
				RuntimeTypeModel.Default.Serialize(stream, message);
			}
		}
	}
}
