/*
 * Shows a room background sprite on a UI panel, loading its atlas asynchronously by number. Disp
 * loads only when the number differs from the last one requested and enables the panel in the load
 * callback. LoadBG lets a caller poll the same load until it completes or fails.
 */
using UnityEngine;

public class MUIRoomBGMng : MonoBehaviour
{
	UISprite m_RoomBG;
	UIPanel m_Panel;
	
	enum ELoad{
		Empty,
		Load,
		Complete,
		Failed,
	}
	
	ELoad m_LoadStep = 0;	// 現在のテクスチャロード状況
	int m_LoadId = -1;	// ロード中のリソースID
	int m_AreaIdx = -1;
	
	public bool isDisp { get{ return m_Panel.enabled; } private set{ m_Panel.enabled = value; } }
	
	//--------------------------------------------
	void Start()
	{
		// 描画プライオリティを下げる( 背景に移動 )
		transform.localPosition = new Vector3( 0f, 0f, transform.localPosition.z );
		
		m_Panel = GetComponent<UIPanel>();
		
		InitBG();
	}
	
	void Update()
	{
	}
	
	public void SetArea( int areaIdx )
	{
		m_AreaIdx = areaIdx;
	}
	
	public void Disp( int bgType )
	{
		if( bgType != m_LoadId ){
			// The panel is shown when the callback runs, whether or not the atlas loaded.
			Load( bgType, (bool success) =>
			{
				isDisp = true;
			});
		} else {
			isDisp = true;
		}
	}
	
	public void Undisp()
	{
		isDisp = false;
		System.GC.Collect( 2 );
	}
	
	public void DispArea()
	{
		Disp( m_AreaIdx );
	}
	
	public bool LoadBG( int bgType )
	{
		// A finished load of another number is reset so the new one starts; a Failed state is kept
		// and reported as done.
		if( m_LoadId != bgType && m_LoadStep == ELoad.Complete ){
			m_LoadStep = ELoad.Empty;
		}
		
		if( m_LoadStep == ELoad.Complete ){ return true; }
		if( m_LoadStep == ELoad.Failed ){ return true; }	// 失敗してたら諦める
		if( m_LoadStep == ELoad.Load ){ return false; }

		Load( bgType );
		return false;
	}

	private void Load( int bgType, System.Action<bool> DidEnd = null )
	{
		System.GC.Collect( 1 );
		
		// bgType 3 gives At_Mission_room03.
		string strMapID = "At_Mission_room" + bgType.ToString( "00" );
		
		// Set before the async call, so Disp and LoadBG treat this number as current while it is
		// still loading.
		m_LoadId = bgType;
		m_LoadStep = ELoad.Load;
		ZALDENEXApp.SharedInstance.MapAssets.LoadAtlas( strMapID, (UIAtlas roomAtlus) =>
		{
			if( roomAtlus == null )
			{
				m_LoadStep = ELoad.Failed;
				if( DidEnd != null )
				{
					DidEnd( false );
				}
				return;
			}
			else
			{
				m_LoadStep = ELoad.Complete;
			}
			
			UIAtlas atlas = roomAtlus;
			if( atlas != null ){
				m_RoomBG.atlas = roomAtlus.GetComponent<UIAtlas>();
				// Uses the atlas's first sprite, so each room atlas must hold its background as
				// entry 0.
				m_RoomBG.spriteName = m_RoomBG.atlas.spriteList[0].name;
			}
			
			if( DidEnd != null )
			{
				DidEnd( true );
			}
		});
	}
	
	private void InitBG()
	{
		m_RoomBG = transform.FindChild( "m_bg01_room00" ).gameObject.GetComponent<UISprite>();
		
		Undisp();
	}
}
