// Replacement for MsgPack.ObjectPacker of the old msgpack library: packs typed objects (public fields by name)
// and unpacks bytes back into a given type; the bytes are those of BoxingPacker.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace MsgPack
{
	/// <summary>
	/// Packs an object to MessagePack bytes and unpacks bytes into an object of a given type,
	/// matching map keys to the type's public instance fields.
	/// </summary>
	public class ObjectPacker
	{
		/// <summary>
		/// Packs an object; a class or struct is written as a map of its public fields.
		/// </summary>
		public byte[] Pack(object o)
		{
			return new BoxingPacker().Pack(o);
		}

		/// <summary>
		/// Unpacks the bytes into an object of type T.
		/// </summary>
		public T Unpack<T>(byte[] buf)
		{
			return (T)ToType(new BoxingPacker().Unpack(buf), typeof(T));
		}

		static object ToType(object value, Type type)
		{
			Type underlying = Nullable.GetUnderlyingType(type);
			if (underlying != null)
			{
				return value == null ? null : ToType(value, underlying);
			}
			if (value == null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type == typeof(string))
			{
				return value is byte[] raw ? Encoding.UTF8.GetString(raw) : value.ToString();
			}
			if (type.IsEnum)
			{
				return Enum.ToObject(type, Convert.ToInt64(value));
			}
			if (type.IsPrimitive)
			{
				return Convert.ChangeType(value, type);
			}
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			if (value is object[] items)
			{
				if (type.IsArray)
				{
					Type elementType = type.GetElementType();
					Array array = Array.CreateInstance(elementType, items.Length);
					for (int i = 0; i < items.Length; i++)
					{
						array.SetValue(ToType(items[i], elementType), i);
					}
					return array;
				}
				IList list = (IList)Activator.CreateInstance(type);
				Type itemType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
				foreach (object item in items)
				{
					list.Add(ToType(item, itemType));
				}
				return list;
			}
			Dictionary<object, object> map = (Dictionary<object, object>)value;
			if (typeof(IDictionary).IsAssignableFrom(type))
			{
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
				Type[] args = type.IsGenericType ? type.GetGenericArguments() : new Type[] { typeof(object), typeof(object) };
				foreach (KeyValuePair<object, object> entry in map)
				{
					dictionary[ToType(entry.Key, args[0])] = ToType(entry.Value, args[1]);
				}
				return dictionary;
			}
			object obj = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
			foreach (KeyValuePair<object, object> entry in map)
			{
				FieldInfo field = type.GetField((string)ToType(entry.Key, typeof(string)), BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
				{
					field.SetValue(obj, ToType(entry.Value, field.FieldType));
				}
			}
			return obj;
		}
	}
}
