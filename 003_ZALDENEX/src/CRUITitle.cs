/*
 * Plays a title banner's child animations and reports when they end. Open stores the callback and
 * disables the component, so Update does not run until the atlas for nameIndex has loaded and its
 * callback re-enables it. Update then fires the end callback once, on the first frame no collected
 * Animation is playing. AnimSkip jumps them to their last frame so that check passes.
 */
using UnityEngine;

public class CRUITitle : MonoBehaviour {

	[SerializeField] private AtlasLoader _AtlasLoader	= null;

	/// <summary> ステージ終了コールバック. </summary>
	private System.Action 		m_DidEnd	= null;

	/// <summary> UIのアニメのリスト </summary>
	private Animation[]			m_AnimAry	= null;
	private bool				m_Anim		= false;

	/// <summary> ロード済みフラグ </summary>
	private bool				m_Loaded	= false;

	/// <summary>
	/// Expects a CRUITitle in the scene, since the result is used without the null check AnimSkip
	/// makes.
	/// </summary>
	public static void Open(System.Action didEnd, int nameIndex)
	{
		var instance = GameObject.FindObjectOfType<CRUITitle>();
		instance.Init(didEnd, nameIndex);
	}
	
	/// <summary>
	/// アトラスだけ先にロードする用
	/// </summary>
	/// <param name="nameIndex"></param>
	public static void ForceLoadAtlas(int nameIndex)
	{
		var instance = GameObject.FindObjectOfType<CRUITitle>();
		instance.LoadAtlas(nameIndex);
	}

	public static void AnimSkip()
	{
		var instance = GameObject.FindObjectOfType(typeof(CRUITitle)) as CRUITitle;
		if( instance != null )
		{
			instance.ForceEnd();
		}
	}

	/// <summary>
	/// 現在UI再生中のものを無理やり終わらせる
	/// </summary>
	private void ForceEnd()
	{
		// False before Init, when no child Animation was found, or once the end callback has run;
		// it also keeps m_AnimAry from being read before Init fills it.
		if( m_Anim == false )
		{
			return;
		}

		foreach( var anim in m_AnimAry )
		{
			foreach( AnimationState state in anim )
			{
				state.time = state.length;
			}
		}
	}

	/// <summary>
	/// LeagueのUIテクスチャ(背景)名取得
	/// </summary>
	private string GetLeagueTexBgName(int nameIdx)
	{
		// With nameIdx 3 the key is TEX_COLISEUM_LS_TITLE_BAR_03, since the index is padded to two
		// digits.
		return Localization.Localize( "TEX_COLISEUM_LS_TITLE_BAR_" + nameIdx.ToString("00") );
	}

	/// <summary>
	/// LeagueのUIテクスチャ名取得
	/// </summary>
	private string GetLeagueTexName(int nameIdx)
	{
		return Localization.Localize( "TEX_COLISEUM_LS_TITLE_" + nameIdx.ToString("00") );
	}

	// Update is called once per frame
	void Update () {
	
		// アニメ中
		if( m_Anim == true )
		{
			bool IsPlaying = false;
			foreach( var anim in m_AnimAry )
			{
				if( anim.isPlaying == true )
				{
					IsPlaying = true;
				}
			}

			// アニメ終了
			if( IsPlaying == false )
			{
				m_Anim = false;

				// ステージ終了時
				if( m_DidEnd != null )
				{
					m_DidEnd();
					m_DidEnd = null;
				}
			}
		}
	}



	// -------------------
	// private
	// -------------------

	private void LoadAtlas(int nameIndex)
	{
		// 既にロード済み
		if( m_Loaded == true )
		{
			// 第一フレームの処理をスキップ
			enabled = true;
			return;
		}

		// Set before loading and not tied to nameIndex, so a later Open or ForceLoadAtlas with any
		// index reuses the first atlas.
		m_Loaded = true;

		// テクスチャをアタッチする
		var widget_list = _AtlasLoader._Widgets;
		widget_list[0]._SpriteName = GetLeagueTexBgName( nameIndex );
		widget_list[1]._SpriteName = Localization.Localize( GetLeagueTexName( nameIndex ) );

		// The file name takes nameIndex unpadded, so index 3 gives AtlasFileName + "3". The
		// callback re-enables the component whatever success is.
		_AtlasLoader.Load ( _AtlasLoader.AtlasFileName + nameIndex, (bool success) =>
		{
			// 第一フレームの処理をスキップ
			enabled = true;
		} );
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Init(System.Action didEnd, int nameIndex)
	{
		m_DidEnd = didEnd;

		// 第一フレームの処理をスキップ
		enabled = false;

		// アトラスのロード
		LoadAtlas( nameIndex );

		// UIのアニメーションを取得しておく
		m_AnimAry = gameObject.GetComponentsInChildren<Animation>();
		// With no child Animation, Update never watches anything and m_DidEnd is never called.
		m_Anim = (m_AnimAry != null && m_AnimAry.Length > 0);

	}
}
