/*
 * Connects the menu view to a MultiMapMenuModel and to the editor that supplies the callbacks.
 * Init must run before EntryCallBack and FileSave, because both use the model or the view it sets
 * up. Button events from the view come back through the private On handlers. Each handler updates
 * the model or view and then calls the matching callback from EntryCallBack, if one was given.
 */
using UnityEngine;
using System;

public class MultiMapMenuCtrl : MonoBehaviour
{
	[SerializeField]
	private MultiMapMenuView _View;
	
	private MultiMapMenuModel _Model;
	
	private Action<MultiMapMenuModel.EMode>   _DidChangeMode;
	private Action<string>                    _DidFileSave;
	private Action<MHMapInfo>                 _DidFileLoad;
	private Action                            _DidReroute;
	
	public Camera Camera2D { get { return this._View.Camera2D; } }
	
	public UILabel HeightLabel { get { return this._View.HeightLabel; } }
	
	public void Init(Camera camera3D, GameObject mapShelterPos)
	{
		this._Model = new MultiMapMenuModel();
		this._View.Init(this._Model, camera3D, mapShelterPos);
	}
	
	public void Dispose()
	{
		// After this the model and view references are null, so Init must run again before other
		// calls.
		if (this._Model != null)
		{
			this._Model.Dispose();
			this._Model = null;
		}
		
		if (this._View != null)
		{
			this._View.Dispose();
			this._View = null;
		}
		this._DidFileSave   = null;
		this._DidChangeMode = null;
		this._DidReroute    = null;
	}
	
	public void EntryCallBack(Action<MultiMapMenuModel.EMode> didChangeMode,
	                          Action<string>          didFileSave,
	                          Action<MHMapInfo>       didFileLoad,
	                          Action                  didReroute,
	                          Action<int>             didSetEdit)
	{
		// The view receives this class's handlers for create, save, load, reroute and mode change.
		// didSetEdit goes straight through to the view.
		this._View.EntryCallBack(this.OnCreateObject, this.OnSaveFile, this.OnLoadFile, this.OnReroute, this.OnModeChange, didSetEdit);
		
		this._DidFileSave   = didFileSave;
		this._DidFileLoad   = didFileLoad;
		this._DidReroute    = didReroute;
		this._DidChangeMode = didChangeMode;
	}
	
	public void FileSave(string path,
	                     MHMapInfo.MHEventSquaresInfo[] squaresInfo,
	                     int horizontalGridCount,
	                     int verticalGridCount)
	{
		// The grid size is stored first so the written map records the current size.
		this._Model.UpdateMapGrid(horizontalGridCount, verticalGridCount);
		this._Model.FileSave(path, squaresInfo, this._View.GetShelterObjectInfo());
	}
	
	private void OnCreateObject(int shelterIndex)
	{
		// Index is raised before the object is spawned, so the first object created gets 1.
		this._Model.AddIndex();
		this._View.InstantiateShelterObject(this._Model.Index, shelterIndex, new Vector3(0f, 0f, 5f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f));
	}
	
	private void OnSaveFile(string path)
	{
		if (this._DidFileSave != null)
		{
			// Saving itself is left to the callback, which receives only the path.
			this._DidFileSave(path);
		}
	}
	
	private void OnLoadFile(string path)
	{
		// FileLoad returns null when the read fails; then neither the view nor the callback is
		// given anything.
		MHMapInfo info = this._Model.FileLoad(path);
		if (info == null)
		{
			return;
		}
		this._View.LoadShelterObject(info);

		if (this._DidFileLoad != null)
		{
			this._DidFileLoad(info);
		}
	}
	
	private void OnReroute()
	{
		if (this._DidReroute != null)
		{
			this._DidReroute();
		}
	}
	
	private void OnModeChange()
	{
		// The mode is advanced first, so both the view and the callback receive the new mode.
		this._Model.ChangeMode();
		this._View.SetModeChange(this._Model.Mode);

		if (this._DidChangeMode != null)
		{
			this._DidChangeMode(this._Model.Mode);
		}
	}
}
