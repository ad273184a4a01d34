// Stand-in for UnityEngine.AndroidJavaObject: the Java bridge, calling the C# stand-in registered for a Java class name by method name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AndroidDevice;

namespace UnityEngine
{
	/// <summary>
	/// A Java object reached through the bridge. There is no Java here: each Java class name maps to a
	/// C# stand-in type, whose constructors, methods, fields and properties are found by name.
	/// </summary>
	public partial class AndroidJavaObject : IDisposable
	{
		/// <summary>
		/// Java class name → C# stand-in type. The device's stand-ins are registered from the start.
		/// </summary>
		private static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>
		{
			{ "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
			{ "com.nowp.batteryplugin.BatteryPlugin", typeof(BatteryPlugin) },
		};

		/// <summary>The stand-in type of the Java class.</summary>
		protected Type m_Class;

		/// <summary>The stand-in instance; null for a class reference.</summary>
		protected object m_Instance;

		/// <summary>
		/// Creates the Java object: constructs the class's stand-in with args.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			m_Class = FindClass(className);
			m_Instance = Activator.CreateInstance(m_Class, Unwrap(args));
		}

		/// <summary>
		/// Wraps a stand-in object handed back through the bridge.
		/// </summary>
		protected AndroidJavaObject(Type standIn, object instance)
		{
			m_Class = standIn;
			m_Instance = instance;
		}

		protected static Type FindClass(string className)
		{
			Type type;
			if (!s_Classes.TryGetValue(className, out type))
			{
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			}
			return type;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args, false);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return Convert<ReturnType>(Invoke(methodName, args, false));
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Convert<ReturnType>(Invoke(methodName, args, true));
		}

		public FieldType Get<FieldType>(string fieldName)
		{
			return Convert<FieldType>(Read(fieldName, false));
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return Convert<FieldType>(Read(fieldName, true));
		}

		/// <summary>
		/// Releases the reference; the stand-in holds nothing to release.
		/// </summary>
		public void Dispose()
		{
			m_Instance = null;
		}

		private object Invoke(string methodName, object[] args, bool isStatic)
		{
			object[] values = Unwrap(args);
			MethodInfo method = m_Class.GetMethods(Flags(isStatic))
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == values.Length);
			if (method == null)
			{
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
			}
			return method.Invoke(isStatic ? null : m_Instance, values);
		}

		private object Read(string fieldName, bool isStatic)
		{
			object target = isStatic ? null : m_Instance;
			FieldInfo field = m_Class.GetField(fieldName, Flags(isStatic));
			if (field != null)
			{
				return field.GetValue(target);
			}
			PropertyInfo property = m_Class.GetProperty(fieldName, Flags(isStatic));
			if (property == null)
			{
				throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
			}
			return property.GetValue(target);
		}

		private static BindingFlags Flags(bool isStatic)
		{
			return BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
		}

		/// <summary>
		/// Java objects passed as arguments reach the stand-in as their C# objects.
		/// </summary>
		private static object[] Unwrap(object[] args)
		{
			return (args ?? new object[0])
				.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).m_Instance : a)
				.ToArray();
		}

		/// <summary>
		/// A C# object handed back as a Java object (or array of them) is wrapped; other values are converted.
		/// </summary>
		private static T Convert<T>(object value)
		{
			if (value == null)
			{
				return default(T);
			}
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(value.GetType(), value);
			}
			if (typeof(T) == typeof(AndroidJavaObject[]))
			{
				return (T)(object)((Array)value).Cast<object>()
					.Select(v => v == null ? null : new AndroidJavaObject(v.GetType(), v)).ToArray();
			}
			if (value is T)
			{
				return (T)value;
			}
			return (T)System.Convert.ChangeType(value, typeof(T));
		}
	}
}
