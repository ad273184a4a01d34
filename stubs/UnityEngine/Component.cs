// Stand-in for UnityEngine.Component: a part attached to a GameObject, with the GameObject's lookups and shortcuts.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A part of a GameObject; forwards lookups and messages to its GameObject and shares its name and tag.
	/// </summary>
	public partial class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			// The getter has no check for a destroyed component, so it keeps returning the stored
			// GameObject. Unity instead throws MissingReferenceException when the gameObject of a
			// destroyed component is read.
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject != null ? m_GameObject.transform : null; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal override string GetName()
		{
			return m_GameObject != null ? m_GameObject.name : base.GetName();
		}

		internal override void SetName(string value)
		{
			if (m_GameObject != null)
			{
				m_GameObject.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}

		public bool CompareTag(string tag)
		{
			return m_GameObject.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return m_GameObject.GetComponents(type);
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return m_GameObject.GetComponentInChildren(type);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren(type, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		public Component GetComponentInParent(Type type)
		{
			return m_GameObject.GetComponentInParent(type);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInParent<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessageUpwards(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.BroadcastMessage(methodName, parameter, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			m_GameObject.BroadcastMessage(methodName, null, options);
		}

		/// <summary>Legacy shortcut: the Animation component of this GameObject, or null.</summary>
		public Animation animation
		{
			get { return m_GameObject.animation; }
		}

		/// <summary>Legacy shortcut: the Renderer component of this GameObject, or null.</summary>
		public Renderer renderer
		{
			get { return m_GameObject.renderer; }
		}

		/// <summary>Legacy shortcut: the Collider component of this GameObject, or null.</summary>
		public Collider collider
		{
			get { return m_GameObject.collider; }
		}

		/// <summary>Instantiate: copies the engine's own state of a built-in component from <paramref name="source"/>.</summary>
		internal virtual void CopyEngineState(Component source)
		{
		}

		internal override Object CloneObject()
		{
			GameObject copy = (GameObject)m_GameObject.CloneObject();
			return EngineRuntime.MatchingComponent(m_GameObject, copy, this);
		}

		internal override void DestroyCore()
		{
			EngineRuntime.TearDown(this);
		}
	}
}
