using UnityEngine;

/// <summary>
/// Handles the 3D movement buttons: each logical button enables a pair of colliders, and the models
/// follow which colliders are active.
/// </summary>
public class MUI3DBtnMng : MonoBehaviour 
{
	//----------------------------------------------------------------------
	// Define
	//----------------------------------------------------------------------

	// ボタン.
	public enum EBtnType
	{
		eWalk,		// 歩き.
		eStair,		// 階段.
		eDoorL,		// ドア左.
		eDoorR,		// ドア右.
		eJuncL,		// 直進分かれ道.
		eJuncR,		// T字分かれ道.

		/// <summary>
		/// eMax is used as "no press" for PressBtn.
		/// </summary>
		eMax,		// NONE.
	}

	// 衝突判定.
	private enum ECol
	{
		eWalk,
		eWalkStair,
		eWalkStraight,

		eDoorL,
		eDoorLB,

		eDoorR,
		eDoorRB,
		
		eJuncL,
		eJuncLArrow,
		
		eJuncR,
		eJuncRArrow,
		
		eMax
	}

	// オーダー時の方向. なしの場合はWalk.
	public enum EDir
	{
		eNone,
		eDoorL,
		eDoorR,
		eStairU,
		eStairD,
		eStairL,
		eStairR,
	}

	// ボタンのオプション.
	public enum EOption
	{
		eEmpty = 0,
		/// <summary>
		/// Bit flags. With eDispensable set on a door, the walk button is hidden and only the door
		/// can be taken.
		/// </summary>
		eDispensable = (1 << 0),	// 直進可能.
	}



	//----------------------------------------------------------------------
	// Field
	//----------------------------------------------------------------------

	public	EBtnType	PressBtn{	get; private set;}


	// 3Dボタンのモデル.
	private GameObject		m_MdlWalk;
	private GameObject		m_MdlDoorL;
	private GameObject		m_MdlDoorR;
	private GameObject		m_MdlJuncL;
	private GameObject		m_MdlJuncR;
	private GameObject		m_MdlStair;

	private EDir			m_Dir;


	// 実際の表示切り替え.
	private SceneMission	m_scene;

	private bool[]			m_BtnEnable = new bool[(int)ECol.eMax];
	private BoxCollider[]	m_BtnColl = new BoxCollider[(int)ECol.eMax];


	public void Init()
	{
		string mn = "UI_MissionVer2/Camera/Panel/";
		// The call order must match ECol, since idx is the collider index: Walk, WalkStair,
		// WalkStraight, DoorL, DoorLB, DoorR, DoorRB, JuncL, JuncLArrow, JuncR, JuncRArrow.
		int idx=0;
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_Walk",					"btn3DWalk");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_WalkStair",				"btn3DWalk");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_WalkStraight",			"btn3DWalk");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_DoorL",					"btn3DDoorL");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_DoorLB",					"btn3DDoorL");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_DoorR",					"btn3DDoorR");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_DoorRB",					"btn3DDoorR");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_JunctionL",				"btn3DJunctionL");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_JunctionLArrow",			"btn3DJunctionL");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_JunctionR",				"btn3DJunctionR");
		Init3DBtn(idx++, mn+"UI_3DBtn/Btn_JunctionRArrow",			"btn3DJunctionR");

		// モデルセット.
		m_MdlWalk =	transform.FindChild("arrow_rootC").gameObject;
		m_MdlDoorL=	transform.FindChild("door_L").gameObject;
		m_MdlDoorR=	transform.FindChild("door_R").gameObject;
		m_MdlJuncL=	transform.FindChild("arrow_rootL").gameObject;
		m_MdlJuncR=	transform.FindChild("arrow_rootR").gameObject;
		m_MdlStair=	transform.FindChild("arrow_up").gameObject;

		// 表示の切り替え.
		m_scene = GameObject.Find("Scene_Mission").gameObject.GetComponent<SceneMission>();
		// コライダー情報のコピーボタンを有効に
		var arr = FindObjectsOfType(typeof(ColliderWatcher)) as ColliderWatcher[];
		foreach( ColliderWatcher cw in arr )
		{
			cw._isCopyBtnMsg = true;
		}

		// Starts with every flag cleared and no press.
		InitState();
		ResetSelect();
	}

	// ボタンモード切り替え.
	public void SetBtnMode(MissionDefine.EMissionEvent eventType, EDir direction=EDir.eNone, int option=0)
	{
		// Every call clears all flags first, so only the buttons for this mode are enabled.
		InitState();

		switch (eventType)
		{
		case MissionDefine.EMissionEvent.eDoor:
			SetEnable( EBtnType.eWalk, !IsOption(option,EOption.eDispensable));

			if( direction == EDir.eDoorL )	{
				SetEnable(EBtnType.eDoorL, true);
			}
			else if( direction == EDir.eDoorR ){
				SetEnable(EBtnType.eDoorR, true);
			}
			break;

		case MissionDefine.EMissionEvent.eJunction:
			// 直進なし,T字のみ.
			SetEnable(EBtnType.eJuncL, true);
			SetEnable(EBtnType.eJuncR, true);
			break;
			
		case MissionDefine.EMissionEvent.eTutorial:
			SetEnable(EBtnType.eWalk, false);

			if( direction == EDir.eDoorL )	{
				SetEnable(EBtnType.eDoorL, true);
			}
			else if( direction == EDir.eDoorR ){
				SetEnable(EBtnType.eDoorR, true);
			}
			break;

		default:
			if( direction == EDir.eStairU 
			||	direction == EDir.eStairD 
			||	direction == EDir.eStairL 
			||	direction == EDir.eStairR ){
				SetEnable(EBtnType.eStair, true);

			}else{
				SetEnable(EBtnType.eWalk, true);
			}
			break;
		}
		m_Dir = direction;

		// 切り替え.
		for (int i = 0; i < (int)ECol.eMax; ++i)
		{
			// Colliders go active before SynchroBtnModdel, because the models are driven by the
			// active state of the colliders.
			m_BtnColl[i].gameObject.SetActive(m_BtnEnable[i]);
		}

		SynchroBtnModdel();
	}

	// ボタンの表示切替.
	public void SetEnable( bool bDisp)
	{
		// Startup 経由でMission開始時に呼ばれると、親の位置が変わるので補正.
		transform.localPosition = Vector3.zero;

		//スキップ中に呼ばれても戦闘に入ろうとしないように.
		if(bDisp == false)
		{
			// Hiding turns off the colliders but keeps m_BtnEnable, so SetEnable(true) brings back
			// the last mode.
			for( int i=0; i<(int)ECol.eMax; ++i)	{
				m_BtnColl[i].gameObject.SetActive( false);
			}
		}
		else
		{
			// コライダーの切り替え.
			for( int i=0; i<(int)ECol.eMax; ++i)	{
				m_BtnColl[i].gameObject.SetActive( m_BtnEnable[i] );
			}
		}
		// モデル切り替え.
		SynchroBtnModdel();
	}

	// 分かれ道ボタンを消す.
	public void DisableJunction( bool bEraseL)
	{
		if( bEraseL ){
			SetEnable(EBtnType.eJuncL, false);
		}else{
			SetEnable(EBtnType.eJuncR, false);
		}

		// モデル切り替え.
		SetEnable( true);
	}

	// タッチ解除.
	public void ResetSelect()
	{
		PressBtn = EBtnType.eMax;
	}

	// ドアを動かす処理(終了時にfalse、開始時にtrue).
	public void DisplayDoor(bool isDisp, EBtnType type)
	{
		switch( type )
		{
		case EBtnType.eDoorL: m_MdlDoorL.SetActive( isDisp); break;
		case EBtnType.eDoorR: m_MdlDoorR.SetActive( isDisp); break;
		}
	}



	//----------------------------------------------------------------------
	// 内部関数

	private bool IsOption( int option, EOption optFlg)
	{
		// Example: option 1 with eDispensable (1) gives 1 & 1 = 1, which is true.
		return (option & (int)optFlg) > 0;
	}

	// コライダーに合わせてモデル切り替え.
	private void SynchroBtnModdel()
	{
		// ある程度チェック.
		switch(m_Dir)
		{
		case EDir.eNone:
		case EDir.eDoorL:
		case EDir.eDoorR:
			// The walk model only shows with no direction or a door direction; stair directions
			// show the stair arrow in its place.
			m_MdlWalk.SetActive(GetEnable(EBtnType.eWalk));
            break;

		default:
			m_MdlWalk.SetActive(false);
			break;
		}

		m_MdlDoorL.SetActive(GetEnable(EBtnType.eDoorL));
		m_MdlDoorR.SetActive(GetEnable(EBtnType.eDoorR));
		m_MdlJuncL.SetActive(GetEnable(EBtnType.eJuncL));
		m_MdlJuncR.SetActive(GetEnable(EBtnType.eJuncR));
		
		switch(m_Dir)
		{
		case EDir.eNone:
		case EDir.eDoorL:
		case EDir.eDoorR:
			m_MdlStair.SetActive(false);
            break;

		default:
			m_MdlStair.SetActive(GetEnable(EBtnType.eStair));
			break;
		}

		// Every redraw drops any pending press, so a tap made before a mode change is lost.
		ResetSelect();

		if( m_MdlStair.activeSelf == false )	{
			return;
		}

		// 回転処理.
		switch(m_Dir)
		{
		// Rotation is about the z axis: up 0°, left 90°, down 180°, right 270°.
		case EDir.eStairU:	m_MdlStair.transform.localRotation = Quaternion.AngleAxis(000.0f, Vector3.forward); break;
		case EDir.eStairD:	m_MdlStair.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.forward); break;
		case EDir.eStairL:	m_MdlStair.transform.localRotation = Quaternion.AngleAxis(090.0f, Vector3.forward); break;
		case EDir.eStairR:	m_MdlStair.transform.localRotation = Quaternion.AngleAxis(270.0f, Vector3.forward); break;
		}
	}

	// 有効フラグ.
	private void SetEnable(EBtnType type, bool bEnable)
	{
		switch (type)
		{
		case EBtnType.eWalk:	m_BtnEnable[(int)ECol.eWalk]		= bEnable;
								m_BtnEnable[(int)ECol.eWalkStraight]= bEnable;
			break;

		// The stair button also enables the plain walk collider, so GetEnable(eWalk) is true in
		// stair mode.
		case EBtnType.eStair:	m_BtnEnable[(int)ECol.eWalk]		= bEnable;
								m_BtnEnable[(int)ECol.eWalkStair]	= bEnable;
			break;

		case EBtnType.eDoorL:	m_BtnEnable[(int)ECol.eDoorL]		= bEnable;
								m_BtnEnable[(int)ECol.eDoorLB]		= bEnable;
			break;

		case EBtnType.eDoorR:	m_BtnEnable[(int)ECol.eDoorR]		= bEnable;
								m_BtnEnable[(int)ECol.eDoorRB]		= bEnable;
			break;

		case EBtnType.eJuncL:	m_BtnEnable[(int)ECol.eJuncL]		= bEnable;
								m_BtnEnable[(int)ECol.eJuncLArrow]	= bEnable;
			break;

		case EBtnType.eJuncR:	m_BtnEnable[(int)ECol.eJuncR]		= bEnable;
								m_BtnEnable[(int)ECol.eJuncRArrow]	= bEnable;
			break;
		}
	}

	// 有効中かどうか.
	private bool GetEnable(EBtnType type)
	{
		switch (type)
		{
		// Read from the collider's active state, not m_BtnEnable, so after SetEnable(false) every
		// button reads as off.
		case EBtnType.eWalk: return m_BtnColl[(int)ECol.eWalk].gameObject.activeSelf;
		case EBtnType.eStair:return m_BtnColl[(int)ECol.eWalkStair].gameObject.activeSelf;
		case EBtnType.eDoorL:return m_BtnColl[(int)ECol.eDoorL].gameObject.activeSelf;
		case EBtnType.eDoorR:return m_BtnColl[(int)ECol.eDoorR].gameObject.activeSelf;
		case EBtnType.eJuncL:return m_BtnColl[(int)ECol.eJuncL].gameObject.activeSelf;
		case EBtnType.eJuncR:return m_BtnColl[(int)ECol.eJuncR].gameObject.activeSelf;
		}
		return false;
	}

	// 有効フラグリセット.
	private void InitState()
	{
		for( int i=0; i<(int)ECol.eMax; ++i )	{
			m_BtnEnable[i] = false;
		}
	}
	
	// ボタン初期化.
	private void Init3DBtn(int index, string path, string btnFuncName)
	{
		// コライダーセット.
		GameObject obj = GameObject.Find( path);
		m_BtnColl[index] = obj.GetComponent<BoxCollider>();

		// コールバック.
		UIButtonMessage um = obj.AddComponent<UIButtonMessage>();
		um.target = this.gameObject;
		um.functionName = btnFuncName;
	}


	//----------------------------------------------------------------------
	// Callback.

	public void btn3DWalk()			
    {
        // A press is only recorded if the footer's press-time check allows it; otherwise the tap
        // is ignored.
        if( m_scene.UIMng.checkFooterViaPushedTime() )
        {
            PressBtn = EBtnType.eWalk;
        }
    }

	public void btn3DDoorL()		
    {
        if( m_scene.UIMng.checkFooterViaPushedTime() )
        {
            PressBtn = EBtnType.eDoorL;
        }
    }

	public void btn3DDoorR()		
    {
        if( m_scene.UIMng.checkFooterViaPushedTime() )
        {
            PressBtn = EBtnType.eDoorR;
        }
    }

	public void btn3DJunctionL()	
    {
        if( m_scene.UIMng.checkFooterViaPushedTime() )
        {
            PressBtn = EBtnType.eJuncL;
        }
    }

	public void btn3DJunctionR()	
    {
        if( m_scene.UIMng.checkFooterViaPushedTime() )
        {
            PressBtn = EBtnType.eJuncR;
        }
    }
}
