/*
 * Draws the editor's map in the 3D scene: one coloured panel per flagged square, the grid lines,
 * and a floating info window. Init needs the shared MultiMapEditModel and creates panels for the
 * arrival squares the model already holds. Later CreatePanel calls add panels for other squares.
 * Panels and lines are parented under the given linePos object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiMapEditView : MonoBehaviour
{
	public Camera Camera2D { get; private set; }
	public Camera Camera3D { get; private set; }
	
	private MultiMapEditModel _Model;
	
	private MultiMapUISquareInfoWindow _InfoWindow;
	
	private GameObject _LinePos;
	private List<MultiMapAreaLine> _AreaLineList;
	
	public void Init(MultiMapEditModel model, Camera camera2D, Camera camera3D, GameObject linePos)
	{
		this._Model      = model;
		this.Camera2D    = camera2D;
		this.Camera3D    = camera3D;
		this._LinePos    = linePos;
		this._AreaLineList = new List<MultiMapAreaLine>();
		
		// The window prefab is loaded and set up once here, and SetInfoWindow uses it afterwards.
		var goWindow = Instantiate(MCSceneAssets.Load(@"MapMultiHunt/Map/SquareInfoWindow")) as GameObject;
		this._InfoWindow = goWindow.GetComponent<MultiMapUISquareInfoWindow>();
		this._InfoWindow.Init();
		
		var arriveInfos = this._Model.SquaresInfo.FindAll((info) => info.IsArrive);

		for (int i = 0; i < arriveInfos.Count; i++)
		{
			this.CreatePanel(arriveInfos[i]);
		}
	}
	
	public void Dispose()
	{
		// Only empties the list. The line objects themselves are destroyed only by LineClear.
		if (this._AreaLineList != null)
		{
			this._AreaLineList.Clear();
			this._AreaLineList = null;
		}
	}
	
	public void SetInfoWindow(bool isShow, string text, Vector2 position)
	{
		this._InfoWindow.SetPosition(position);
		this._InfoWindow.SetLabelText(text);
		
		this._InfoWindow.ShowWindow(isShow);
	}

	public void SetCameraOrthographic(bool isOrthographic)
	{
		this.Camera3D.orthographic = isOrthographic;
	}
	
	public void LineRemake()
	{
		this.LineClear();
		this.RederingLine();
	}
	
	public void LineClear()
	{
		for (int i = 0; i < this._AreaLineList.Count; i++)
		{
			Destroy(this._AreaLineList[i].gameObject);
		}
		this._AreaLineList.Clear();
	}
	
	public void CreatePanel(MHMapInfo.MHEventSquaresInfo info)
	{
    	var goPanel = Instantiate(MCSceneAssets.Load("MapMultiHunt/Map/Panel")) as GameObject;
		goPanel.transform.position = info.Position();
		
		// The colour follows the first flag that matches: BanMove red, then Arrive yellow, Upland
		// cyan, and Pop green.
		if (info.IsBanMove)
		{
    		goPanel.GetComponent<Renderer>().material.color = Color.red;
		}
		else if (info.IsArrive)
    	{
    		goPanel.GetComponent<Renderer>().material.color = Color.yellow;
		}
    	else if (info.IsUpland)
    	{
    		goPanel.GetComponent<Renderer>().material.color = Color.cyan;
		}
		else if (info.IsPop)
		{
    		goPanel.GetComponent<Renderer>().material.color = Color.green;
		}
		else
		{
			// A square with none of these flags is also removed from the model's list, so
			// SetSquare calls in a mode that sets no flag leave no record behind.
			Destroy(goPanel);
			this._Model.RemoveSquareInfo(info);
			Debug.Log("[MapEditor] 設定不可のデータが置かれようとしたぞい。");
			return;
		}
		
		info.Dump();
		
		MCUIManager.AddChild(this._LinePos, goPanel);
		
		var pos = goPanel.transform.localPosition;
		// Sets the panel's y to 0.5, the same height the grid lines use.
		pos.y = 0.5f;
		goPanel.transform.position = pos;
	}
	
	// Lineの作成
	private void RederingLine()
	{
		// 各マスの横線を作成
		for (int h = 0; h <= this._Model.HorizontalGridCount; h++)
		{
			var areaHLine = MultiMapAreaLine.Create(this._LinePos, new Vector3(-25, 0.5f, h), new Vector3(25, 0.5f, h));
			this._AreaLineList.Add(areaHLine);
		}

		// 各マスの縦線を作成
		for (int w = 0; w <= this._Model.VerticalGridCount; w++)
		{
			var areaHLine = MultiMapAreaLine.Create(this._LinePos, new Vector3(-25 + w, 0.5f, 0), new Vector3(-25 + w, 0.5f, 50));
			this._AreaLineList.Add(areaHLine);
		}
	}
}
