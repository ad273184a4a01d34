// The player's scene table: scene name -> the root objects and components the scripts look up (engine scenes are not written).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Scene name → action that creates the scene's root objects. Each part registers its scenes from its own file
	/// (player/Scenes001.cs, Scenes002.cs ...) in a [ModuleInitializer] method. A scene may have variants (other objects
	/// under the same name, for another set-up of the same scenes); the player picks one variant for the whole run.
	/// </summary>
	public static class SceneTable
	{
		private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();

		/// <summary>The variant in use ("" = the default objects).</summary>
		public static string Variant = "";

		/// <summary>Adds a scene (or, with <paramref name="variant"/>, a variant of it).</summary>
		public static void Register(string scene, Action build, string variant = "")
		{
			s_Scenes[Key(scene, variant)] = build;
		}

		/// <summary>The builder of the named scene in the current variant (else the default one), or null when there is no such scene.</summary>
		public static Action Find(string scene)
		{
			Action build;
			if (Variant.Length > 0 && s_Scenes.TryGetValue(Key(scene, Variant), out build))
			{
				return build;
			}
			return s_Scenes.TryGetValue(Key(scene, ""), out build) ? build : null;
		}

		/// <summary>Every scene name and variant, sorted, for the usage text.</summary>
		public static List<string> Names()
		{
			List<string> names = new List<string>(s_Scenes.Keys);
			names.Sort(StringComparer.Ordinal);
			return names;
		}

		private static string Key(string scene, string variant)
		{
			return variant.Length > 0 ? scene + " (" + variant + ")" : scene;
		}

		/// <summary>A new root object with the given components added in order (Awake/OnEnable run as they are added).</summary>
		public static GameObject Root(string name, params Type[] components)
		{
			return new GameObject(name, components);
		}
	}
}
