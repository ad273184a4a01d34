using System;
using UnityEngine;
using System.Collections.Generic;

public class MEUIEquipDialog : MCView, IDisposable 
{	
	#region Parameter
	/// <summary>
	/// 自クラスの終了イベント
	/// </summary>
	public System.Action DidClose = null;

	/// <summary>
	/// ダイアログのアニメーション
	/// </summary>
	Dialog_DispAction m_DlgAction = null;

	/// <summary>
	/// 終了時一回のみ
	/// </summary>
	bool m_isClose = false;

	/// <summary>
	/// 装備画像作成用
	/// </summary>
	private ItemIconAtlas m_Atlas = new ItemIconAtlas();

	/// <summary>
	/// 終了フラグ
	/// </summary>
	public bool isClose
	{
		get { return m_isClose; }
	}
	#endregion
	
	#region 公開メソッド
    /// <summary>
    ///  ダイアログの表示
    /// </summary>
	public static MEUIEquipDialog Open( int equipTempleteID, int equipLevel )
	{
		var obj = Instantiate(MCSceneAssets.Load("Medal/List/Dialog_GearInfo")) as GameObject;
		var com = obj.GetComponent<MEUIEquipDialog>();
		com.Init( equipTempleteID, equipLevel );
		return com;
	}

	public virtual void Dispose()
	{
		// Dispose only takes effect once; later calls, such as a second close tap, are ignored.
		if (isClose)
			return;
		m_isClose = true;
		
		// If the atlas has not loaded yet there is no dialog action, so the dialog is marked
		// closed and the object is destroyed once the atlas loads.
		if (m_DlgAction != null)
		{
			m_DlgAction.Close();
		}
	}
	#endregion //End Public

	// Use this for initialization
	void Start ()
	{
	}

    //------------------------------------------------------------------------------
    /*! @brief   Update
     *     @param   void
     *     @retval  void
     */
	//------------------------------------------------------------------------------
	void Update ()
	{
	}

    #region PRIVATE
    //! 初期化
	private void Init( int equipTempleteID, int equipLevel)
	{
		InitInternalLabel();
		InitInternalSprite();
		InitInternalButton();
		
		EquipInfo equip = new EquipInfo(equipTempleteID, equipLevel);
		if( equip == null )	{ return; }

		Labels[ "Label_GearName" ].text = equip.Name;
		Labels[ "Label_GearLevel" ].text = equip.GetLevelLocalizedText();
		Labels[ "Label_GearInfo" ].text = equip.FlavorText;

		// 説明アイテム画像
		m_Atlas.Init(
			()=>{
				// The dialog is built and opened only after the icon atlas is ready.
				if (isClose) { Destroy(); return; }
				m_Atlas.SetSprite( Sprites["Icon_Gear"], null, 12, equipTempleteID, CardResourceDefine.ESpriteType.eIcon );

				m_DlgAction = gameObject.AddComponent<Dialog_DispAction>();
				m_DlgAction.Init(this.transform.FindChild("Root/scale").gameObject);
				m_DlgAction.DidOpen = new System.Action(() => {
					Buttons[ "Button_Close" ].SetEnable( true );
				});
				
				m_DlgAction.DidClose = new System.Action(() => {
					// The object is destroyed only when the close animation finishes.
					Destroy();
				});
				
				// The close button stays disabled until the open animation ends, so a close cannot
				// interrupt the open.
				Buttons[ "Button_Close" ].SetEnable( false );
				m_DlgAction.Open();
			}
		);
	}

	private void Destroy()
	{
		m_Atlas = null;
		m_DlgAction = null;
		GameObject.Destroy( gameObject );
	}


	//------------------------------------------------------------------------------
	/*! @brief   「閉じる」ボタン押下時のイベント
	 *     @param   void
	 *     @retval  void
	 *     @sa      閉じるボタン押下時に呼出し
	 */
	//------------------------------------------------------------------------------
	private void onClose()
	{
		Dispose();
	}
	//! End PRIVATE
	#endregion //End PRIVATE
}
