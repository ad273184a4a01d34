// Example of 002_ElbeRix on the engine stand-in: a DataFileContainer saved and loaded, a file written by MCFileWriter over the
// engine's frames, MCResourcesConfig's bundle names and a bundle loaded by SyncLoader. Files go under PersistentData/.
using System.IO;
using System.Text;
using ElbeRix.Unity;
using ElbeRix.Unity.IO;
using UnityEngine;

namespace ElbeRixExample
{
	/// <summary>Runs each part in turn and prints what it gives.</summary>
	public static class Program
	{
		public static int Main()
		{
			string folder = Application.persistentDataPath;

			// A container of named entries, saved compressed and loaded back.
			DataFileContainer save = new DataFileContainer(Path.Combine(folder, "example.dat"));
			save.Add("greeting", Encoding.UTF8.GetBytes("hello"));
			save.WriteTo();
			DataFileContainer loaded = new DataFileContainer(Path.Combine(folder, "example.dat"));
			loaded.ReadFrom();
			Debug.Log("DataFileContainer: greeting = " + Encoding.UTF8.GetString(loaded.Get("greeting")));

			// 20000 bytes written by a coroutine, WriteSize bytes a frame.
			string written = Path.Combine(folder, "example.bin");
			bool? result = null;
			MCFileWriter writer = new MCFileWriter(written);
			new GameObject("Writer").AddComponent<Runner>().StartCoroutine(writer.Write(new byte[20000], ok => result = ok));
			int frames = 0;
			while (result == null)
			{
				EngineRuntime.RunFrame();
				frames++;
			}
			writer.Dispose();
			Debug.Log("MCFileWriter: " + result + " after " + frames + " frames, " + new FileInfo(written).Length + " bytes");

			// The bundle names of the shipped settings (Resources/_MCResoucesConfig.txt): the root folder's bundle is 000.mcres.
			MCResourcesConfig config = new MCResourcesConfig();
			config.LoadSaveData();
			string bundleName = config.GetAssetBundleName("");
			Debug.Log("MCResourcesConfig: root " + config.RootDirectory + ", asset bundles " + config.IsUseAssetBundle + ", root bundle " + bundleName);

			// A bundle file of that name (the stand-in's form: its asset names, one a line), loaded at once.
			string bundlePath = Path.Combine(folder, bundleName);
			File.WriteAllText(bundlePath, "Example/Cube\n");
			SyncLoader loader = new SyncLoader(bundlePath);
			Debug.Log("SyncLoader: done " + loader.isDone + ", assets " + string.Join(", ", loader.assetBundle.GetAllAssetNames()) +
				", loaded " + loader.assetBundle.LoadAsset<GameObject>("Example/Cube").name);
			return 0;
		}
	}

	/// <summary>The script the writer's coroutine runs on.</summary>
	public class Runner : MonoBehaviour
	{
	}
}
