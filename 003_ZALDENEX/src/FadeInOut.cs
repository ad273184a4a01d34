using UnityEngine;
using System;

/// <summary>
/// フェード制御用クラス
/// </summary>
public class FadeInOut : MonoBehaviour {
	/// <summary> フェード完了時の関数 </summary>
	public System.Action DidEnd;
	/// <summary> 単色テクスチャ </summary>
	private Texture2D m_Tex2D = null;
	/// <summary> フェード制御 </summary>
	private bool m_In;
	/// <summary> フェード完了確認 </summary>
	public bool End{ get; private set; }
	/// <summary> アルファ値 </summary>
	private float m_Alpha = 0.0f;
	/// <summary> 色情報 </summary>
	public Color Col { get; set; }
	/// <summary> サブ色情報コピーフラグ </summary>
	private bool m_isSet= false;
	/// <summary> サブ色情報 </summary>
	private Color m_SubColor = Color.black;
	/// <summary> タマイマークラス </summary>
	private Timer m_Timer = new Timer(false);

	/// <summary> 開いているかの確認 </summary>
	public bool IsOpen{ get{ return End && m_Alpha == 0.0f; }}

	/// <summary> 閉じているかの確認 </summary>
	public bool IsClose{ get{ return End && m_Alpha == 1.0f; }}

	/// <summary> In確認 </summary>
	public bool IsIn{ get{ return !End && m_In; } }

	/// <summary> Out確認 </summary>
	public bool IsOut{ get{ return !End && !m_In; } }

	/// <summary>
	/// 閉じた状態
	/// </summary>
	public void Close()
	{
		// Black is the default cover color when the caller gives none.
		Close( Color.black );
	}
	/// <summary>
	/// 閉じた状態
	/// </summary>
	/// <param name="col">Color.</param>
	public void Close( Color col )
	{
		this.Col = col;
		this.m_In = false;
		// Jumps straight to fully covered without starting the timer, so End and the timer keep
		// whatever state they had.
		this.m_Alpha = 1.0f;
	}

	/// <summary>
	/// 開いた状態
	/// </summary>
	public void Open()
	{
		this.m_In = true;
		// Clears the cover at once; End and the timer are left untouched.
		this.m_Alpha = 0.0f;
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	/// <param name="time"> 時間</param>
	public void In( float time = 0.3f )
	{
		Col = Color.black;
		this.m_In = true;
		this.m_Timer.Set( time );
		this.End = false;
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="time"> 時間</param>
	public void Out( float time = 0.3f )
	{
		Col = Color.black;
		this.m_In = false;
		this.m_Timer.Set( time );
		this.End = false;
	}

	/// <summary>
	/// フェードアウト→フェードイン
	/// </summary>
	/// <param name="didEnd">終了時の実行関数</param>
	/// <param name="outTime">Out時の時間</param>
	/// <param name="inTime">In時の時間</param>
	public void OutIn( System.Action didEnd, float outTime = 0.3f, float inTime = 0.3f )
	{
		// DidEnd fires when the out-fade ends, so the caller's action runs while the screen is
		// fully covered, and only then does the in-fade start.
		DidEnd = () => {
			if( didEnd != null ){
				didEnd();
			}
			In( inTime );
	  	};
		Out( outTime );
	}

	/// <summary>
	/// フラッシュ
	/// </summary>
	/// <param name="time">Time.</param>
	public void Flash( float time = 0.3f )
	{
		// The current color is saved before it is replaced with white, so OnGUI can put it back
		// when the flash ends.
		CopyColor();
		
		Col = Color.white;
		this.m_In = true;
		this.m_Timer.Set( time );
		this.End = false;
	}

	/// <summary>
	/// 色情報コピー
	/// </summary>
	private void CopyColor() {
		// Only the first call since the last restore saves the color, so a flash started during a
		// flash keeps the original color rather than saving white.
		if( m_isSet ){
			return;
		}
		
		m_SubColor = new Color( Col.r, Col.g, Col.b );
		m_isSet = true;
	}

	/// <summary>
	/// 現在のアルファ値を取得
	/// </summary>
	/// <returns>The fade alpha.</returns>
	public float GetFadeAlpha(){
		return m_Alpha;
	}

	private void Awake()
	{
		//初期化処理
		m_Tex2D = new Texture2D(1,1);
		m_In = true;
		Col = Color.black;
		m_SubColor = Col;
		End = true;
	}
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 更新
	/// </summary>
	void OnGUI(){
		// アルファ値のチェック
		if( m_Alpha > 0.0f ){
			//色変更
			Color color = Col;
			// The drawn alpha comes from the fade progress, never from Col's own alpha.
			color.a = m_Alpha;
			//Lost Refencing対策
			m_Tex2D.SetPixel(0,0,color);
			//色反映
			m_Tex2D.Apply();
			//表示
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), m_Tex2D );
		}
		// End時の処理
		if (End) {
			//色情報復元
			if( m_isSet ){
				Col = m_SubColor;
				m_isSet = false;
			}
			//終了時デリゲートチェック
			if( DidEnd != null ){
				// DidEnd is cleared before the call so the handler can set a new DidEnd, as OutIn
				// does, without it being wiped or run twice.
				System.Action didEnd = DidEnd;
				DidEnd = null;
				didEnd();
			}
			return;
		}
		//描画が終わってるか
		if( !GraphicsMng.Inst.isEndedCardTexLoad() ){
			// The fade clock does not advance until card textures are loaded, so the cover holds
			// its current alpha meanwhile.
			return;
		}
		//時間経過処理
		End = m_Timer.Update();
		//アルファ値取得
		if (m_In) {
			// In uses the remaining rate and out uses the elapsed rate, so the two run in opposite
			// directions over the same time.
			m_Alpha = m_Timer.RestRate;	// in
		} else {
			m_Alpha = m_Timer.PastRate;	// out
		}
	}

	/// <summary>
	/// The texture made in Awake belongs to this component, so it is destroyed here.
	/// </summary>
	void OnDestroy(){
		//自分で作ったテクスチャは破棄
		Destroy(m_Tex2D);
	}

	void OnApplicationQuit(){
		// ロストリソース対策で破棄
		Destroy(m_Tex2D);
	}
}
