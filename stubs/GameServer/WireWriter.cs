// Game server stand-in: writes values as MessagePack in the shape the client's MsgPackHelper unpacks (arrays, integers, UTF-8 strings).
using System;
using System.Buffers;
using System.Collections;
using System.Text.Json;
using MessagePack;

namespace GameServer
{
	/// <summary>
	/// Writes a value tree as MessagePack: null as nil, bool as bool, integers as integers,
	/// strings as UTF-8 str (the client reads them back as byte[]), lists as arrays. Seed values
	/// (JsonElement) are written the same way, so a record or table row is plain data; a seed object is written as a map
	/// of its properties by name (a file the client unpacks into a typed object, MsgPack.ObjectPacker).
	/// </summary>
	public static class WireWriter
	{
		/// <summary>
		/// The MessagePack bytes of value.
		/// </summary>
		public static byte[] Pack(object value)
		{
			ArrayBufferWriter<byte> buffer = new ArrayBufferWriter<byte>();
			MessagePackWriter writer = new MessagePackWriter(buffer);
			Write(ref writer, value);
			writer.Flush();
			return buffer.WrittenSpan.ToArray();
		}

		private static void Write(ref MessagePackWriter writer, object value)
		{
			switch (value)
			{
				case null:
					writer.WriteNil();
					return;
				case bool b:
					writer.Write(b);
					return;
				case int i:
					writer.Write(i);
					return;
				case uint u:
					writer.Write(u);
					return;
				case long l:
					writer.Write(l);
					return;
				case ulong u:
					writer.Write(u);
					return;
				case string s:
					writer.Write(s);
					return;
				case JsonElement json:
					WriteJson(ref writer, json);
					return;
				case IList list:
					writer.WriteArrayHeader(list.Count);
					foreach (object item in list)
					{
						Write(ref writer, item);
					}
					return;
			}
			throw new ArgumentException("no wire form for " + value.GetType().Name);
		}

		private static void WriteJson(ref MessagePackWriter writer, JsonElement json)
		{
			switch (json.ValueKind)
			{
				case JsonValueKind.Null:
					writer.WriteNil();
					return;
				case JsonValueKind.True:
				case JsonValueKind.False:
					writer.Write(json.GetBoolean());
					return;
				case JsonValueKind.Number:
					writer.Write(json.GetInt64());
					return;
				case JsonValueKind.String:
					writer.Write(json.GetString());
					return;
				case JsonValueKind.Array:
					writer.WriteArrayHeader(json.GetArrayLength());
					foreach (JsonElement item in json.EnumerateArray())
					{
						WriteJson(ref writer, item);
					}
					return;
				case JsonValueKind.Object:
					int count = 0;
					foreach (JsonProperty property in json.EnumerateObject())
					{
						count++;
					}
					writer.WriteMapHeader(count);
					foreach (JsonProperty property in json.EnumerateObject())
					{
						writer.Write(property.Name);
						WriteJson(ref writer, property.Value);
					}
					return;
			}
			throw new ArgumentException("no wire form for JSON " + json.ValueKind);
		}
	}
}
