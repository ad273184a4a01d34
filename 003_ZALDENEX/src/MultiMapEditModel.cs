/*
 * Holds the map editor's editable grid: a list of square records, the cell under the cursor, the
 * current edit mode, and pan and zoom state for the 3D camera. Each frame a caller can run
 * UpdateScroll to move the camera, CheckSquarePoint to turn the mouse position into a cell index,
 * and then SetSquare to create, change or remove the square at that cell. SetEditSetting applies
 * the current mode to one record. Pop numbers come from _SaveIndexList, so a new pop square gets
 * the lowest unused number. SetSquaresInfo swaps in a loaded map's list and marks the arrival area
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiMapEditModel
{
	public enum EditSetting
	{
		Pop,
		PopBird,
		BanMove,
		Upland,
		Remove,
		Scroll,
		Arrive,
		Max
	}
	
	/// <summary>
	/// Selects what SetSquare does to a cell. It starts as Max, which SetEditSetting has no case
	/// for, so squares created in that mode carry no flag.
	/// </summary>
	public MultiMapEditModel.EditSetting editSetting { get; set; }
	
	public bool isLockScroll           { get; set; }
	public bool isEditMode             { get; set; }
	public bool isCreatedPanel         { get; private set; }
	public bool isRemovePanel          { get; private set; }
	public bool isBird                 { get; private set; }
	
	/// <summary>
	/// Cell under the cursor, as set by CheckSquarePoint. A value of -1 or the grid count on either
	/// axis means the cursor is off the map, and SetSquare rejects it.
	/// </summary>
	public int CurrenctIndexX          { get; private set; }
	public int CurrenctIndexY          { get; private set; }
	
	public RaycastHit raycastHit       { get { return _raycastHit; } }
	public bool       isRaycastHit     { get { return _raycastHit.collider != null; } }
	
	public int HorizontalGridCount     { get; private set; }
	public int VerticalGridCount       { get; private set; }
	
	public Vector3 PanelPosition       { get { return MHMapInfo.Position(this.CurrenctIndexX, this.CurrenctIndexY, this.HorizontalGridCount, this.VerticalGridCount); } }
	public bool IsValidInfoData        { get { return this._TouchdSquareInfo.IsValidData; } }
	
	public List<MHMapInfo.MHEventSquaresInfo> SquaresInfo { get; private set; }
	
	public MHMapInfo.MHEventSquaresInfo SelectedSquareInfo { get { return _SelectedSquareInfo; } }
	
	/// <summary>
	/// Pan velocity. It is set from the scroll input and multiplied by _ATTE_RATIO on every
	/// UpdateScroll call, so the camera keeps gliding and slows down after the input stops.
	/// </summary>
	private Vector2          _ScrollValue  = new Vector2(0, 0);
	private InputScroll      _InputScroll;
	private float            _rayDistance  = 100;
	
	/// <summary>
	/// These three values are, in order: the zoom step per unit of the mouse wheel axis, the factor
	/// applied to scroll input, and the per-call decay of the pan velocity.
	/// </summary>
	private float            _UPDOWN_SCALE = 10;
	private float            _SCROLL_SCALE = 0.5f;
	private float            _ATTE_RATIO   = 0.9f;
	
	const int _ArriveAreaSize = 2;
	const int _MaxSillouette  = 8;
	
	private MHMapInfo.MHEventSquaresInfo _TouchdSquareInfo;
	private MHMapInfo.MHEventSquaresInfo _SelectedSquareInfo;
	private Ray      _lastRay;
	private RaycastHit _raycastHit;
	private int      _PopIndex = 0;
	/// <summary>
	/// Pop numbers already in use. GetPopMinIndex returns the smallest number missing from this
	/// list, and removing a square through SetSquare frees its number.
	/// </summary>
	private List<int> _SaveIndexList = new List<int>();
	
	/// <summary>
	/// Silhouette list given to newly created squares and to SetPop. SetSillouette replaces it.
	/// </summary>
	private int[]    _SillouetteList;
	
	public MultiMapEditModel(int horizontalGridCount, int verticalGridCount)
	{
		this.editSetting         = EditSetting.Max;
		this.CurrenctIndexX			   = -1;
		this.CurrenctIndexY			   = -1;
		this.HorizontalGridCount = horizontalGridCount;
		this.VerticalGridCount	 = verticalGridCount ;
		this.isLockScroll				 = true;
		this.isEditMode					 = false;
		this.isCreatedPanel			 = true;
		this.isRemovePanel			 = false;
		// Default silhouette set. It leaves out 4, the entry that GetSquareInfoText reports as the
		// bird flag.
		this._SillouetteList			 = new int[]{ 0, 1, 2, 3, 5, 6, 7 };
		this._SaveIndexList      = new List<int>();
		this.SquaresInfo		     = new List<MHMapInfo.MHEventSquaresInfo>();

		this._InputScroll        = new InputScroll();
		this._InputScroll.Init();
		
		// Runs while editSetting is still Max. SetArriveArea switches to Arrive itself and
		// restores the previous mode afterwards.
		this.SetArriveArea();
	}

	public void Dispose()
	{
		// SquaresInfo may be the same list object taken from an MHMapInfo in SetSquaresInfo, so
		// Clear also empties that map's list. After Dispose, UpdateScroll does nothing.
		if (this.SquaresInfo != null)
		{
			this.SquaresInfo.Clear();
			this.SquaresInfo = null;
		}
		if (this._SaveIndexList != null)
		{
			this._SaveIndexList.Clear();
			this._SaveIndexList = null;
		}
		this._InputScroll = null;
	}
	
	public void SetSquaresInfo(MHMapInfo mapInfo)
	{
		// Takes the map's list object itself, not a copy, so later edits also change
		// mapInfo.SquaresInfo.
		this.SquaresInfo           = mapInfo.SquaresInfo;
		this.HorizontalGridCount   = mapInfo.HorizontalGridCount;
		this.VerticalGridCount		 = mapInfo.VerticalGridCount;
		// The arrival area is marked using the new grid size. Then the pop numbers already present
		// in the loaded squares are recorded so that new pops skip them.
		this.SetArriveArea();
		this.SetPopIndexList();
	}
	
	public void RemoveSquareInfo(MHMapInfo.MHEventSquaresInfo sqInfo)
	{
		this.SquaresInfo.Remove(sqInfo);
	}

	public void UpdateScroll(Camera camera3D)
	{
		if (this._InputScroll != null)
		{
			this._InputScroll.Update();

			// New input replaces the velocity with Value times 0.5. Example: input (4, 0) gives a
			// velocity of (2, 0), which moves x by -2, then by -1.8 and -1.62 on later calls as
			// the velocity decays.
			if (this._InputScroll.In)
			{
				var offset = this._InputScroll.Value * _SCROLL_SCALE;
				this._ScrollValue = offset;
			}

			var cameraPos = camera3D.transform.localPosition;
			// The camera moves opposite to the velocity, with x kept within -15..20 and z within
			// 0..50.
			cameraPos.x = Mathf.Clamp(cameraPos.x - _ScrollValue.x, -15, 20);
			cameraPos.z = Mathf.Clamp(cameraPos.z - _ScrollValue.y,   0, 50);
			camera3D.transform.localPosition = cameraPos;

			var scrollWheel = camera3D.orthographicSize - Input.GetAxis("Mouse ScrollWheel") * this._UPDOWN_SCALE;
			// A positive wheel axis shrinks orthographicSize by 10 per unit, which zooms in, and
			// the result is limited to 5..40.
			camera3D.orthographicSize = Mathf.Clamp(scrollWheel, 5, 40);
			
			this._ScrollValue *= this._ATTE_RATIO;
		}
	}
	
	// スクエアを選択する
	public bool CheckSquarePoint(Camera camera2D, Camera camera3D)
	{
		// マウスポイントをRayに変換
		Vector3 point = Input.mousePosition;
		// This ray is cast from the 2D UI camera and tested over 10 units, so a click on a
		// collider tagged UIButton returns false and the map is not edited.
		Ray    rayTmp = camera2D.ScreenPointToRay(point);
		
		// 2Dから飛ばしたRayが何かにヒットしていたらボタンを押されているものとし、エディットしない
		RaycastHit hitUI; Physics.Raycast(rayTmp, out hitUI, 10);
		if (hitUI.collider != null && hitUI.collider.tag.Equals("UIButton"))
		{
			return false;
		}
		
		// 3D空間の画面上の位置を求める切り分け
		point.z = 10.0f;
		// Depth 10 selects the world point 10 units in front of the 3D camera. The map ray then
		// goes straight down from that point.
		Vector3 mouseWorldPos = camera3D.ScreenToWorldPoint(point);
		
		// mouseWorldPositionは床>カメラの向きなのだから、正面へ飛ばすのは逆へいくわけだ
		_lastRay = new Ray(mouseWorldPos, Vector3.down);
		
		Physics.Raycast(_lastRay, out _raycastHit, this._rayDistance);
		
		int isMinus = 0;
		// Casting to int truncates toward zero, so every x in (-1, 1) would give 0. Adding 1 only
		// when x >= 0 separates the two sides. With HorizontalGridCount 50: x 3.7 gives 25+3-1+1 =
		// 28, x 0.4 gives 25, x -0.4 gives 24, and x -1.2 gives 23.
		if (this._raycastHit.point.x >= 0) isMinus = 1;
		
		this.CurrenctIndexX = (this.HorizontalGridCount >> 1) +  (int)(this._raycastHit.point.x * 1) - 1 + isMinus;
		// Rows count down from the far edge. With VerticalGridCount 50, z 0.3 gives row 49 and z
		// 49.5 gives row 0.
		this.CurrenctIndexY = this.VerticalGridCount - (int)this._raycastHit.point.z - 1;
		this.CurrenctIndexX = Mathf.Clamp(this.CurrenctIndexX, -1, this.HorizontalGridCount );
		this.CurrenctIndexY = Mathf.Clamp(this.CurrenctIndexY, -1, this.VerticalGridCount	   );
		
		// Looked up on every call. GetSquareInfoText and IsValidInfoData read IsValidData on this
		// result.
		this._TouchdSquareInfo = this.SquaresInfo.Find((info) => info.PosIndexX == this.CurrenctIndexX && info.PosIndexY == this.CurrenctIndexY);
		
		if (Input.GetMouseButtonDown(0))
		{
			this._SelectedSquareInfo = this._TouchdSquareInfo;
			Debug.Log("[MapEditor] 選択されたマス目情報を保存。");
			this._SelectedSquareInfo.Dump();
		}
		
		// true only means the cursor is not over a UI button. isRaycastHit tells whether the
		// downward ray hit anything.
		return true;
	}

	// オブジェクト作成
	public int SetSquare(string height)
	{
		// Runs on the press and on every frame the button is held, so dragging edits each cell the
		// cursor passes over. Returns the square's position in SquaresInfo, or -1 when there was
		// no click, the cell is off the map, or a removal took place.
		if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButton(0))
			return -1;
		
		// 表示位置が外の時はエディットしない
		if (this.CurrenctIndexX < 0 || this.CurrenctIndexY < 0)
		{
			return -1;
		}
		
		// マップはみ出てる時は絶対エディットしない
		if ((this.CurrenctIndexX >= this.HorizontalGridCount) || (this.CurrenctIndexY >= this.VerticalGridCount))
		{
			return -1;
		}
		
		int index = SquaresInfo.FindIndex((info) => info.PosIndexX == this.CurrenctIndexX && info.PosIndexY == this.CurrenctIndexY);
		
		if (index < 0)
		{
			if (editSetting == MultiMapEditModel.EditSetting.Remove)
			{
				this.isRemovePanel = false;
				return -1;
			}
			
			// マップ構造体データがない場合
			var createInfo = new MHMapInfo.MHEventSquaresInfo(this.CurrenctIndexX, this.CurrenctIndexY, this.HorizontalGridCount, this.VerticalGridCount, _SillouetteList);
			
			// Applied before Add so the stored record already carries the flag. isCreatedPanel
			// becomes false for a new record and true for an edited one.
			this.SetEditSetting(false, height, ref createInfo);
			
			SquaresInfo.Add(createInfo);
			this.isCreatedPanel = false;
			
			// The cell had no record before Add, so this finds the record just appended at the end
			// of the list.
			index = SquaresInfo.FindIndex((info) => info.PosIndexX == this.CurrenctIndexX && info.PosIndexY == this.CurrenctIndexY);
			
			return index;
		}
		
		// マップ構造体データがある場合
		var info = SquaresInfo[index];
		
		if (editSetting == MultiMapEditModel.EditSetting.Remove)
		{
			// Frees the square's pop number for GetPopMinIndex before its record is removed.
			_SaveIndexList.Remove(info.PopIndex);
			SquaresInfo.Remove(info);
			this.isRemovePanel = true;
			return -1;
		}

		// For an existing square, isExist set to true lets a Pop edit keep the square's current
		// pop number.
		this.SetEditSetting(true, height, ref info);
		
		// Stores the edited value back at the same index so the list holds the change.
		SquaresInfo[index] = info;
		this.isCreatedPanel = true;
		
		return index;
	}
	
	public string GetSquareInfoText()
	{
		if (!this._TouchdSquareInfo.IsValidData) return string.Empty;
		
		string list = "出現Index : { ";
		
		for (int i = 0; i < this._TouchdSquareInfo.PopSilhouetteList.Length; i++)
		{
			list += this._TouchdSquareInfo.PopSilhouetteList[i].ToString() + ",";
		}
		list += " }";

		Debug.LogWarning(list);
		
		string info = "位置:(" +  this._TouchdSquareInfo.PosIndexX.ToString("00") + "," + this._TouchdSquareInfo.PosIndexY.ToString("00") + ")\n";
		info += "出現:" + (this._TouchdSquareInfo.IsPop ? "ON" : "OFF") + "\n";
		info += "鳥出現:";
		string bird = "OFF\n";
		// The bird line reads ON when any silhouette entry equals 4.
		for (int i = 0; i < this._TouchdSquareInfo.PopSilhouetteList.Length; i++)
		{
			if (this._TouchdSquareInfo.PopSilhouetteList[i] == 4)
			{
				bird = "ON\n";
			}
		}
		info += bird;
		
		info += "進入禁止:" + (this._TouchdSquareInfo.IsBanMove ? "ON" : "OFF") + "\n";
		info += "高台:" + (this._TouchdSquareInfo.IsUpland ? "ON" : "OFF") + "\n";
		info += "高さ:" + this._TouchdSquareInfo.Height.ToString() + "\n";
		info += "到着地点:" + (this._TouchdSquareInfo.IsArrive ? "ON" : "OFF");
		return info;
	}
	
	public void SetBird()
	{
		// While this is on, Pop edits use the entered height even on a square that was not a pop
		// yet.
		this.isBird = !this.isBird;
	}
	
	public void SetSillouette(int[] enabledSillouetteList)
	{
		// The array is kept as given, not copied.
		this._SillouetteList = enabledSillouetteList;
	}
	
	private void SetPopIndexList()
	{
		// マップ構造体データがある場合
		List<MHMapInfo.MHEventSquaresInfo> info = this.SquaresInfo.FindAll((findInfo) => findInfo.IsPop);
		
		for (int i = 0; i < info.Count; i++)
		{
			this._SaveIndexList.Add(info[i].PopIndex);
		}
	}
	
	private int GetPopMinIndex()
	{
		// Linear search for the smallest number from 0 to 254 that is not yet used. With {0, 1, 3}
		// in use it returns 2. It returns -1 once all 255 numbers are taken.
		for (int i = 0; i < 255; i++)
		{
			int minIndex = this._SaveIndexList.FindIndex((findIndex) => findIndex == i);
			
			if (minIndex < 0)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	private void SetArriveArea()
	{
		// Marks six cells near the centre column, in the two rows before the last row. With a 50 x
		// 50 grid (posX 25, posY 49), the loops visit (26,48), (23,48), (26,47), (23,47), then
		// (26,47) and (23,47) again, then (25,47) and (24,47). The repeated cells simply get
		// SetArrive again.
		int posX = this.HorizontalGridCount >> 1;
		int posY = this.VerticalGridCount - 1;
		
		MultiMapEditModel.EditSetting tmp = this.editSetting;
		this.editSetting = MultiMapEditModel.EditSetting.Arrive;
		
		int addPos = 1;
		for (int line = 0; line < _ArriveAreaSize; line++)
		{
			this.SetArriveSquare(posX + addPos, posY - line - 1);
			this.SetArriveSquare(posX - addPos - 1, posY - line - 1);
		}
		
		for (int width  = 0; width < _ArriveAreaSize; width ++)
		{
			this.SetArriveSquare(posX + addPos - width, posY - addPos - 1);
			this.SetArriveSquare(posX - addPos + width - 1, posY - addPos - 1);
		}
		
		this.editSetting = tmp;
	}
	
	private void SetArriveSquare(int setPosX, int setPosY)
	{
			// Uses the same create-or-update path as SetSquare, with height "0" and no range
			// check. All six cells fall on the map only when the grid is at least 4 wide and 3
			// tall.
			int index = this.SquaresInfo.FindIndex((info) => info.PosIndexX == setPosX && info.PosIndexY == setPosY);
		
			if (index < 0)
			{
				// マップ構造体データがない場合
				var createInfo = new MHMapInfo.MHEventSquaresInfo(setPosX, setPosY, this.HorizontalGridCount, this.VerticalGridCount, _SillouetteList);
				
				this.SetEditSetting(false, "0", ref createInfo);
				
				SquaresInfo.Add(createInfo);
			}
			else
			{
				// マップ構造体データがある場合
				var info = this.SquaresInfo[index];
				
				this.SetEditSetting(true, "0", ref info);
				
				SquaresInfo[index] = info;
			}
	}
	
    private void SetEditSetting(bool isExist, string height, ref MHMapInfo.MHEventSquaresInfo info)
    {
    	// Changes one record in place through ref, according to editSetting. PopBird, Scroll and
    	// Max have no case and leave the record unchanged.
    	switch (editSetting)
    	{
    	case MultiMapEditModel.EditSetting.Pop:
			int getIndex = info.PopIndex;
			
	    	// A new pop number is taken only for a new record or for one that is not a pop yet, so
	    	// dragging repeatedly over a pop square keeps its number.
	    	if (!isExist || !info.IsPop)
	    	{
	    		getIndex = this.GetPopMinIndex();
				this._SaveIndexList.Add(getIndex);
	    		Debug.LogWarning("index : " + getIndex);
	    	}

			// PopがOFFの場合
			if (info.IsPop == false && !this.isBird)
			{
				info.SetPop(true, getIndex, this._SillouetteList, 0);
			}
			else
			{
				int popHeight;
				int.TryParse(height, out popHeight);
				info.SetPop(true, getIndex, this._SillouetteList, popHeight);
			}
			
    		break;
    	
    	case MultiMapEditModel.EditSetting.BanMove:
	    	
			info.SetBanMove(true);
    		
	    	break;
    		
    	case MultiMapEditModel.EditSetting.Remove:
    		
    		break;
    		
    	case MultiMapEditModel.EditSetting.Upland:
	    	
    		int parse = 0;
    		// Upland is set only when height parses as an integer. Otherwise the record stays
    		// unchanged.
    		if (int.TryParse(height, out parse))
    		{
				info.SetUpland(true, int.Parse(height));
    		}
    		break;
    	
    	case MultiMapEditModel.EditSetting.Arrive:
    		
			info.SetArrive(true);
    		
    		break;
    	}
    }
}
