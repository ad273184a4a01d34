// Replacement for MsgPack.BoxingPacker of the old msgpack library: packs boxed values and unpacks to boxed values
// (arrays as object[], maps as Dictionary<object, object>, raw/str and bin as byte[], integers in the width the wire gives).
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using MessagePack;

namespace MsgPack
{
	/// <summary>
	/// Packs an object graph of primitives, strings, byte arrays, lists and maps to MessagePack bytes and back.
	/// An object of any other class is packed as a map of its public instance fields by name.
	/// </summary>
	public class BoxingPacker
	{
		/// <summary>
		/// Packs a value to MessagePack bytes.
		/// </summary>
		public byte[] Pack(object o)
		{
			ArrayBufferWriter<byte> buffer = new ArrayBufferWriter<byte>();
			MessagePackWriter writer = new MessagePackWriter(buffer);
			Write(ref writer, o);
			writer.Flush();
			return buffer.WrittenSpan.ToArray();
		}

		/// <summary>
		/// Unpacks the first value in the bytes.
		/// </summary>
		public object Unpack(byte[] buf)
		{
			MessagePackReader reader = new MessagePackReader(new ReadOnlyMemory<byte>(buf));
			return Read(ref reader);
		}

		static void Write(ref MessagePackWriter writer, object o)
		{
			switch (o)
			{
				case null: writer.WriteNil(); return;
				case bool b: writer.Write(b); return;
				case byte v: writer.Write(v); return;
				case sbyte v: writer.Write(v); return;
				case short v: writer.Write(v); return;
				case ushort v: writer.Write(v); return;
				case int v: writer.Write(v); return;
				case uint v: writer.Write(v); return;
				case long v: writer.Write(v); return;
				case ulong v: writer.Write(v); return;
				case float v: writer.Write(v); return;
				case double v: writer.Write(v); return;
				case string s: writer.Write(s); return;
				case byte[] bytes: writer.Write(bytes); return;
				case Enum e: writer.Write(Convert.ToInt64(e)); return;
				case IDictionary map:
					writer.WriteMapHeader(map.Count);
					foreach (DictionaryEntry entry in map)
					{
						Write(ref writer, entry.Key);
						Write(ref writer, entry.Value);
					}
					return;
				case ICollection list:
					writer.WriteArrayHeader(list.Count);
					foreach (object item in list)
					{
						Write(ref writer, item);
					}
					return;
			}
			FieldInfo[] fields = o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
			writer.WriteMapHeader(fields.Length);
			foreach (FieldInfo field in fields)
			{
				writer.Write(field.Name);
				Write(ref writer, field.GetValue(o));
			}
		}

		static object Read(ref MessagePackReader reader)
		{
			switch (reader.NextMessagePackType)
			{
				case MessagePackType.Nil:
					reader.ReadNil();
					return null;
				case MessagePackType.Boolean:
					return reader.ReadBoolean();
				case MessagePackType.Integer:
					return ReadInteger(ref reader);
				case MessagePackType.Float:
					if (reader.NextCode == MessagePackCode.Float32)
					{
						return reader.ReadSingle();
					}
					return reader.ReadDouble();
				case MessagePackType.String:
					return reader.ReadStringSequence().Value.ToArray();
				case MessagePackType.Binary:
					return reader.ReadBytes().Value.ToArray();
				case MessagePackType.Array:
				{
					object[] array = new object[reader.ReadArrayHeader()];
					for (int i = 0; i < array.Length; i++)
					{
						array[i] = Read(ref reader);
					}
					return array;
				}
				case MessagePackType.Map:
				{
					int count = reader.ReadMapHeader();
					Dictionary<object, object> map = new Dictionary<object, object>(count);
					for (int i = 0; i < count; i++)
					{
						object key = Read(ref reader);
						map[key] = Read(ref reader);
					}
					return map;
				}
			}
			throw new FormatException("MessagePack type not supported: " + reader.NextMessagePackType);
		}

		static object ReadInteger(ref MessagePackReader reader)
		{
			byte code = reader.NextCode;
			if (code <= MessagePackCode.MaxFixInt)
			{
				return reader.ReadByte();
			}
			if (code >= MessagePackCode.MinNegativeFixInt)
			{
				return reader.ReadSByte();
			}
			switch (code)
			{
				case MessagePackCode.UInt8: return reader.ReadByte();
				case MessagePackCode.UInt16: return reader.ReadUInt16();
				case MessagePackCode.UInt32: return reader.ReadUInt32();
				case MessagePackCode.UInt64: return reader.ReadUInt64();
				case MessagePackCode.Int8: return reader.ReadSByte();
				case MessagePackCode.Int16: return reader.ReadInt16();
				case MessagePackCode.Int32: return reader.ReadInt32();
				default: return reader.ReadInt64();
			}
		}
	}
}
