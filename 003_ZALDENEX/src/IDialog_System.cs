using UnityEngine;

/// <summary>
/// Base of the system dialogs: a view that closes once (isClose) and is known to the app's
/// DialogControl while it exists.
/// </summary>
public abstract class IDialog_System : MCView
{
	/// <summary>
	/// Folder of the dialog prefabs among the scene assets.
	/// </summary>
	protected const string PREFAB_DIR = "Common/UI/";

	/// <summary>
	/// True once the dialog started closing; later taps and closes are ignored.
	/// </summary>
	public bool isClose { get; protected set; }

	/// <summary>
	/// Puts the dialog in its open state and registers it with the app.
	/// </summary>
	protected void Init()
	{
		isClose = false;
		if (AppMng.DialogControl != null) AppMng.DialogControl.Entry(this);
	}

	/// <summary>
	/// Starts closing the dialog.
	/// </summary>
	public abstract void Dispose();

	protected override void OnDestroy()
	{
		if (AppMng.DialogControl != null) AppMng.DialogControl.Remove(this);
		base.OnDestroy();
	}

	/// <summary>
	/// Builds the named dialog prefab under the current scene's UI. The object keeps the
	/// "(Clone)" name that code looks dialogs up by, even when no prefab exists.
	/// </summary>
	protected static T CreateDialog<T>(string name, bool dontUseCommonAssetBundle) where T : IDialog_System
	{
		GameObject prefab = dontUseCommonAssetBundle
			? Resources.Load(PREFAB_DIR + name) as GameObject
			: MCSceneAssets.Load<GameObject>(PREFAB_DIR + name);
		GameObject go = MCUIManager.CreateChild(null, prefab);
		go.name = name + "(Clone)";
		T dialog = go.GetComponent<T>();
		if (dialog == null) dialog = go.AddComponent<T>();
		return dialog;
	}
}
