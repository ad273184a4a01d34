// The player's blank placeholder prefabs: for a Resources path that no file backs, an empty object tree holding only what the scripts look up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Resources path → the placeholder prefab's layout. A layout is a list of entries "path/in/prefab:Component,Component",
	/// each naming a child object (made with its parents) and the components it gets; "" is the root itself. Component
	/// names are type names from any loaded assembly (UnityEngine's without the namespace). Each prefab is built once per engine reset, marked as an asset.
	/// </summary>
	public static class Placeholders
	{
		private static readonly Dictionary<string, Action<GameObject>> s_Layouts = new Dictionary<string, Action<GameObject>>();
		private static readonly Dictionary<string, GameObject> s_Built = new Dictionary<string, GameObject>();
		private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		private static bool s_Installed;

		/// <summary>Adds the layout of the placeholder for a Resources path.</summary>
		public static void Register(string path, params string[] layout)
		{
			Register(path, root => Build(root, layout));
		}

		/// <summary>Adds the placeholder for a Resources path, made by build from its empty root (layout and wiring).</summary>
		public static void Register(string path, Action<GameObject> build)
		{
			Install();
			s_Layouts[path] = build;
		}

		/// <summary>Hooks the placeholders into Resources.Load (once).</summary>
		public static void Install()
		{
			if (s_Installed)
			{
				return;
			}
			s_Installed = true;
			Resources.PlaceholderLoader = Load;
			EngineRuntime.Resetting += s_Built.Clear;
		}

		/// <summary>The placeholder prefab of path; null when it has no layout.</summary>
		public static GameObject Load(string path)
		{
			GameObject prefab;
			if (s_Built.TryGetValue(path, out prefab) && prefab != null)
			{
				return prefab;
			}
			Action<GameObject> build;
			if (!s_Layouts.TryGetValue(path, out build))
			{
				return null;
			}
			int slash = path.LastIndexOf('/');
			prefab = new GameObject(path.Substring(slash + 1));
			// Marked before its scripts are added (no Awake), and again after, to take the new children out of the scene.
			EngineRuntime.MarkAsset(prefab);
			build(prefab);
			EngineRuntime.MarkAsset(prefab);
			s_Built[path] = prefab;
			return prefab;
		}

		/// <summary>Makes the entries of a layout under root (objects and components).</summary>
		public static void Build(GameObject root, params string[] layout)
		{
			foreach (string entry in layout)
			{
				int colon = entry.IndexOf(':');
				string objectPath = colon < 0 ? entry : entry.Substring(0, colon);
				GameObject target = objectPath.Length == 0 ? root : Child(root, objectPath);
				if (colon < 0)
				{
					continue;
				}
				foreach (string name in entry.Substring(colon + 1).Split(','))
				{
					target.AddComponent(FindType(name.Trim()));
				}
			}
		}

		/// <summary>
		/// An NGUI button at path under root (made when missing): UIButton, and UIButtonMessage sending function to target.
		/// </summary>
		public static UIButton Button(GameObject root, string path, GameObject target, string function)
		{
			GameObject go = Child(root, path);
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
			return go.AddComponent<UIButton>();
		}

		/// <summary>
		/// NGUI buttons under root, one for each "path:function" entry ("" the root itself), sending function to target, each
		/// with the BoxCollider a disabled button turns off (see Button).
		/// </summary>
		public static void Buttons(GameObject root, GameObject target, params string[] buttons)
		{
			foreach (string button in buttons)
			{
				string[] part = button.Split(':');
				Button(root, part[0], target, part[1]).gameObject.AddComponent<BoxCollider>();
			}
		}

		/// <summary>An NGUI text input at path under root, showing its text on the label "Label" under it (both made).</summary>
		public static UIInput TextInput(GameObject root, string path)
		{
			UIInput input = Child(root, path).AddComponent<UIInput>();
			input.label = Child(root, path + "/Label").AddComponent<UILabel>();
			return input;
		}

		/// <summary>An NGUI popup list at path under root, showing its choice on the label "Label" under it (both made).</summary>
		public static UIPopupList PopupList(GameObject root, string path)
		{
			UIPopupList list = Child(root, path).AddComponent<UIPopupList>();
			list.textLabel = Child(root, path + "/Label").AddComponent<UILabel>();
			return list;
		}

		/// <summary>The object at path under root ("" the root itself), made (with its parents) when missing.</summary>
		public static GameObject Child(GameObject root, string path)
		{
			if (path.Length == 0)
			{
				return root;
			}
			Transform parent = root.transform;
			foreach (string name in path.Split('/'))
			{
				Transform child = parent.FindChild(name);
				if (child == null)
				{
					GameObject made = new GameObject(name);
					made.transform.parent = parent;
					child = made.transform;
				}
				parent = child;
			}
			return parent.gameObject;
		}

		/// <summary>
		/// Sets a script's field (public or [SerializeField]) as the scene or prefab file would; the field must exist.
		/// </summary>
		public static void Wire(object script, string field, object value)
		{
			FindField(script, field).SetValue(script, value);
		}

		/// <summary>The instance field of script's type or a base type by name.</summary>
		private static System.Reflection.FieldInfo FindField(object script, string field)
		{
			System.Reflection.FieldInfo info = null;
			for (Type t = script.GetType(); t != null && info == null; t = t.BaseType)
			{
				info = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			}
			if (info == null)
			{
				throw new ArgumentException("placeholder: " + script.GetType().Name + " has no field " + field);
			}
			return info;
		}

		/// <summary>A new value of a script's serialized plain class field (as the prefab file holds one), set in the field.</summary>
		public static object New(object script, string field)
		{
			object value = Activator.CreateInstance(FindField(script, field).FieldType, true);
			Wire(script, field, value);
			return value;
		}

		/// <summary>
		/// Sets script's fields ("field:path") to the object at path under root ("" the root itself; made when missing), or to
		/// its transform or component of the field's type.
		/// </summary>
		public static void WireAll(object script, GameObject root, params string[] fieldPaths)
		{
			foreach (string fieldPath in fieldPaths)
			{
				string[] parts = fieldPath.Split(':');
				Type type = FindField(script, parts[0]).FieldType;
				GameObject go = Child(root, parts[1]);
				Wire(script, parts[0], type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)go.GetComponent(type));
			}
		}

		private static Type FindType(string name)
		{
			Type type;
			if (s_Types.TryGetValue(name, out type))
			{
				return type;
			}
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(name, false) ?? assembly.GetType("UnityEngine." + name, false);
				if (type != null)
				{
					s_Types[name] = type;
					return type;
				}
			}
			throw new ArgumentException("placeholder: no component type " + name);
		}

		/// <summary>
		/// A scene's NGUI root object (made by the scene table): UIRoot, its UI camera "Camera", the anchor and the root panel
		/// "Camera/Anchor/Panel".
		/// </summary>
		public static GameObject UiRoot(string name)
		{
			GameObject ui = SceneTable.Root(name, typeof(UIRoot));
			Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", "Camera/Anchor/Panel:UIPanel");
			return ui;
		}

		/// <summary>The component T on the object at path under root (a scene object the table wires).</summary>
		public static T Find<T>(GameObject root, string path) where T : Component
		{
			return root.transform.FindChild(path).GetComponent<T>();
		}
	}
}
