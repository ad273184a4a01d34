// Test support: master-data tables for the game's logic, loaded through the game's own ParamManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;
using ElbeRix.Unity.IO;
using ZALDENEX.Net;

namespace Tests.Logic003
{
	/// <summary>
	/// Puts master-data tables where the game reads them: each table is written as the local cache
	/// file a download leaves (packed as the server stand-in packs it), then ParamManager.BootLoad
	/// reads every table from its cache, as the boot does. Tables not given are empty.
	/// The cache files are removed again once loaded, so that no later boot finds them.
	/// </summary>
	public static class MasterData
	{
		/// <summary>
		/// Boots the app as the title scene does (its "App" object with AppMng, the "Net" child, the
		/// sound manager and the button and dialog controls, then AppMng.BootInit), without running a
		/// frame, and loads the given tables. The engine must have been reset before.
		/// </summary>
		public static ZALDENEXApp Boot(params (ParamName name, object[][] rows)[] tables)
		{
			GameObject root = new GameObject("App");
			root.AddComponent<AppMng>();
			root.AddComponent<ButtonControl>();
			root.AddComponent<DialogControl>();
			new GameObject("Net").transform.parent = root.transform;
			new GameObject("Sound").AddComponent<SoundMng>().transform.parent = root.transform;
			AppMng.BootInit();
			ZALDENEXApp zapp = ZALDENEXApp.SharedInstance;
			Dictionary<ParamName, object[][]> given = tables.ToDictionary(t => t.name, t => t.rows);
			List<string> files = new List<string>();
			foreach (ParamName name in Enum.GetValues(typeof(ParamName)))
			{
				string path = ClientDefine.ParameterDirectoryPath + MCEncryptHelper.ToHashKey(name.ToString()) + ".dat";
				object[][] rows;
				ZALDENEX.IO.File.WriteAllBytes(path, DataFile.Pack(given.TryGetValue(name, out rows) ? rows : new object[0][]));
				files.Add(path);
			}
			bool? error = null;
			zapp.ParamManager.BootLoad(new DownloadingProgessData(), b => error = b);
			foreach (string path in files)
			{
				ZALDENEX.IO.File.Delete(path);
			}
			Assert.False(error ?? true, "master data did not load");
			return zapp;
		}

		/// <summary>
		/// One row of the table row class T, as the server sends it: the columns in the order of T's
		/// fields (the order its Parse reads), each named one set, the others 0 or "".
		/// </summary>
		public static object[] Row<T>(params (string column, object value)[] values)
		{
			FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				.OrderBy(f => f.MetadataToken).ToArray();
			object[] row = new object[fields.Length];
			for (int i = 0; i < fields.Length; i++)
			{
				row[i] = fields[i].FieldType == typeof(string) ? (object)"" : 0;
			}
			foreach ((string column, object value) in values)
			{
				int index = Array.FindIndex(fields, f => f.Name == column);
				Assert.True(index >= 0, typeof(T).Name + " has no column " + column);
				row[index] = value;
			}
			return row;
		}
	}
}
