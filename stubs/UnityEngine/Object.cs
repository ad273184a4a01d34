// Stand-in for UnityEngine.Object: the base of every engine object; converts to bool and equals null once destroyed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of engine objects. A destroyed object compares equal to null and converts to false, as the scripts rely on.
	/// </summary>
	public partial class Object
	{
		private static int s_NextInstanceID = 1;

		private string m_Name = "";
		private int m_InstanceID;
		internal bool m_Destroyed;
		internal bool m_DestroyPending;

		/// <summary>Flags kept as set; the stand-in saves nothing and shows nothing.</summary>
		public HideFlags hideFlags { get; set; }

		public Object()
		{
			m_InstanceID = s_NextInstanceID++;
		}

		/// <summary>The object's name; a component shares its GameObject's name.</summary>
		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return m_Name;
		}

		internal virtual void SetName(string value)
		{
			m_Name = value;
		}

		public int GetInstanceID()
		{
			return m_InstanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null)
			{
				return false;
			}
			return this == o;
		}

		private static bool IsNull(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		/// <summary>Copies an object; a GameObject or component is copied with its children and components' fields.</summary>
		public static Object Instantiate(Object original)
		{
			return EngineRuntime.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineRuntime.Instantiate(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)EngineRuntime.Instantiate(original, null, null);
		}

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			EngineRuntime.Destroy(obj, 0f);
		}

		/// <summary>Destroys the object once <paramref name="t"/> seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			EngineRuntime.Destroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			EngineRuntime.Destroy(obj, 0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			EngineRuntime.Destroy(obj, t);
		}

		/// <summary>Destroys the object now.</summary>
		public static void DestroyImmediate(Object obj)
		{
			EngineRuntime.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			EngineRuntime.DestroyNow(obj);
		}

		/// <summary>Keeps the object's root across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			EngineRuntime.DontDestroyOnLoad(target);
		}

		/// <summary>The first active object of the type, or null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = EngineRuntime.FindObjectsOfType(type, true);
			return found.Count > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>Every active object of the type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			// The array has the requested element type, so callers may cast it (as UILocalize[]).
			List<Object> found = EngineRuntime.FindObjectsOfType(type, false);
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> found = EngineRuntime.FindObjectsOfType(typeof(T), false);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++)
			{
				result[i] = (T)found[i];
			}
			return result;
		}

		/// <summary>Copy of a plain engine object (material, clip ...); GameObjects and components override the copy in the runtime.</summary>
		internal virtual Object CloneObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = s_NextInstanceID++;
			copy.m_Destroyed = false;
			copy.m_DestroyPending = false;
			return copy;
		}

		/// <summary>Marks this object destroyed; GameObjects and components first run their teardown.</summary>
		internal virtual void DestroyCore()
		{
			m_Destroyed = true;
		}
	}
}
