/*
 * Plays the flamethrower gimmick overlay. Create loads the prefab, and Init collects its
 * animations into flame and spark slots, finds the overlay sprite and the scoop and button
 * objects, and routes button press and release to the hunt scene. Update runs a step machine with
 * two paths. PlayGetGimmick pauses the game, plays every clip, and waits for the whiteout clip
 * before starting the gimmick and resuming. PlayEndGimmick fades the overlay sprite in over 0.8 s
 * and then calls EndGimmick.
 */
using UnityEngine;

public class UIGimmickJungle : MonoBehaviour
{
	private enum EStep
	{
		eWait,
		eAnimStart,
		eSparkIn,
		eWhiteIn,
		eResumeAnim,
		eEnd,
		eFlash
	}

	/// <summary>
	/// Flame slots are shared by the direct-child loop and the text loop; idx carries on from one
	/// loop into the other.
	/// </summary>
	private const int EFFECT_FLAME_MAX = 4;
	private const int EFFECT_SPARK_MAX = 9;
	private const float FLAME_BEFORE_END_TIME = 0.8f;
	private const float FLASH_TIME = 0.1f;
	private const float SPARK_IN_TIME = 1.4f;
	private const float WHITE_IN_TIME = 3.85f;
	private const float BASE_POS_X = 0.0f;
	private const float BASE_POS_Y = 0.0f;
	private const float BASE_POS_Z = -200.0f;
	private const string TEXT_GLOW_NAME = "text_glow";
	private const string WHITE_OUT = "Whiteout";

	private SceneHunt m_Scene;
	private EStep m_Step = EStep.eWait;
	/// <summary>
	/// Rest positions recorded in Init and restored by SetDisp(…, false).
	/// </summary>
	private Vector3 m_FlameObjPos = new Vector3();
	private Vector3 m_SparkObjPos = new Vector3();
	private Vector3 m_BlackObjPos = new Vector3();

	private bool m_IsFlash = false;

	private GameObject m_SparkObj;
	private GameObject m_BlackObj;
	private GameObject m_Button_Flame;
	private GameObject m_Scoop_Main;
	private GameObject m_Scoop_Flame;

	private UISprite m_UISpriteWhite;

	private NonTimeScaleAnim[] m_AnimFlame;
	private NonTimeScaleAnim[] m_AnimSpark;

	private string[] m_AnimNameFlame;
	private string[] m_AnimNameSpark;

	/// <summary>
	/// Slot index of the clip named Whiteout. It stays at the int default of 0 if no clip has that
	/// name.
	/// </summary>
	private int m_Whiteout;
	/// <summary>
	/// Seconds elapsed in eFlash, summed from Time.deltaTime.
	/// </summary>
	private float m_Time = 0.0f;

	public static UIGimmickJungle Create()
	{
		GameObject resObj = Instantiate(Resources.Load("Scene/Hunt/UI/UIFlameThrower")) as GameObject;
		UIGimmickJungle obj = resObj.AddComponent<UIGimmickJungle>();
		obj.Init();
		return obj;
	}

	/// <summary>
	/// Static, so the flame scoop and button can be hidden by their scene paths without creating
	/// the effect.
	/// </summary>
	public static void SetInvalidGimmick()
	{
		GameObject objScoopFlame = GameObject.Find("Anchor/Panel/UI_Main/Scoop_main_Flame");
		GameObject objButtonFlame = GameObject.Find("Anchor/Panel/UI_Main/AnchorR/Button_Shoot_Flame_scaler/Button_Shoot_Flame");
		
		objScoopFlame.SetActive( false );
		objButtonFlame.SetActive( false );
	}
	public void Init()
	{
		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
		m_Step = EStep.eWait;
		// The prefab's position as spawned becomes the rest position for the root.
		m_FlameObjPos = this.transform.localPosition;
		m_IsFlash = false;

		// 炎
		m_AnimFlame = new NonTimeScaleAnim[EFFECT_FLAME_MAX];
		m_AnimSpark = new NonTimeScaleAnim[EFFECT_SPARK_MAX];

		m_AnimNameFlame = new string[EFFECT_FLAME_MAX];
		m_AnimNameSpark = new string[EFFECT_SPARK_MAX];

		int idx = 0;
		for ( int i=0; i<transform.childCount; i++ )
		{
			Animation anim = transform.GetChild(i).gameObject.GetComponent<Animation>();
			if ( anim != null )
			{
				// Clips start only when eAnimStart plays them.
				anim.playAutomatically = false;

				m_AnimFlame[idx] = transform.GetChild(i).gameObject.AddComponent<NonTimeScaleAnim>();
				m_AnimFlame[idx].Init( anim );

				// Clip names are kept in a parallel array because Play, Pause and Resume address
				// each slot by clip name.
				m_AnimNameFlame[idx] = anim.clip.name;

				// Stores the slot index of the whiteout clip in m_AnimFlame.
				if ( anim.clip.name.Equals( WHITE_OUT ) )
				{
					m_Whiteout = idx;
				}
				idx++;
			}
		}

		// TEXT
		GameObject objText = transform.FindChild( "Flame_Thower_text" ).gameObject;
		for ( int i=0; i<objText.transform.childCount; i++ )
		{
			Animation anim = objText.transform.GetChild(i).gameObject.GetComponent<Animation>();
			if ( anim != null )
			{
				anim.playAutomatically = false;
				m_AnimFlame[idx] = objText.transform.GetChild(i).gameObject.AddComponent<NonTimeScaleAnim>();
				m_AnimFlame[idx].Init( anim );

				m_AnimNameFlame[idx] = anim.clip.name;
				idx++;
			}
		}

		// スパーク
		m_SparkObj = transform.FindChild("Anchor/Flame_Thower_Eff").gameObject;
		m_SparkObjPos = m_SparkObj.transform.localPosition;

		// Spark slot 0 is the spark root itself, and slots 1 to 8 map to its children 0 to 7.
		idx = 0;
		Animation objAnim = m_SparkObj.GetComponent<Animation>();
		m_AnimSpark[idx] = m_SparkObj.AddComponent<NonTimeScaleAnim>();
		m_AnimSpark[idx].Init( objAnim );
		m_AnimNameSpark[idx] = objAnim.clip.name;

		for ( int i=1; i<EFFECT_SPARK_MAX; i++ )
		{
			objAnim = m_SparkObj.transform.GetChild(i-1).gameObject.GetComponent<Animation>();
			if ( objAnim != null )
			{
				objAnim.playAutomatically = false;
				m_AnimSpark[i] = m_SparkObj.transform.GetChild(i-1).gameObject.AddComponent<NonTimeScaleAnim>();
				m_AnimSpark[i].Init( objAnim );
				
				m_AnimNameSpark[i] = objAnim.clip.name;
			}
		}

		// 炎（熱気）
		m_BlackObj = transform.FindChild("Black_Flame").gameObject;
		m_BlackObjPos = m_BlackObj.transform.localPosition;

		// ホワイトイン
		m_UISpriteWhite = transform.FindChild("White_Flame").gameObject.GetComponent<UISprite>();
		// The overlay sprite starts at the base position with alpha 0, so it is invisible until
		// the end flash.
		m_UISpriteWhite.transform.localPosition = new Vector3( BASE_POS_X, BASE_POS_Y, BASE_POS_Z );
		Color col = m_UISpriteWhite.color;
		col.a = 0.0f;
		m_UISpriteWhite.color = col;

		// スクープ関連
		m_Scoop_Main = GameObject.Find( "Anchor/Panel/UI_Main/Scoop_main" );
		m_Scoop_Flame = GameObject.Find( "Anchor/Panel/UI_Main/Scoop_main_Flame" );
		m_Button_Flame = GameObject.Find( "Anchor/Panel/UI_Main/AnchorR/Button_Shoot_Flame_scaler/Button_Shoot_Flame" );
		
		// Two message components share one button: pressing sends BtnFlameMouseOver to the scene,
		// and releasing sends BtnFlameMouseOut.
		UIButtonMessage message = m_Button_Flame.AddComponent<UIButtonMessage>();
		message.target = m_Scene.gameObject;
		message.functionName = "BtnFlameMouseOver";
		message.trigger = UIButtonMessage.Trigger.OnPress;
		
		UIButtonMessage message2 = m_Button_Flame.AddComponent<UIButtonMessage>();
		message2.target = m_Scene.gameObject;
		message2.functionName = "BtnFlameMouseOut";
		message2.trigger = UIButtonMessage.Trigger.OnRelease;

		// カメラ
		Camera uiCamera = GameObject.Find("UIHunt/UICamera").GetComponent<Camera>();
		UIAnchor anchor = transform.FindChild("Anchor").gameObject.GetComponent<UIAnchor>();
		// Points the anchor at the scene's UI camera.
		anchor.uiCamera = uiCamera;

		// Everything starts hidden until PlayGetGimmick or the scene shows it.
		SetDisp( false );
		SetDispFlameBtn( false );
		SetDispFlameScoop( false );
	}

	/// <summary>
	/// With position true, the root and black layer move to y 0 and the spark to y -100, keeping
	/// their rest x and z; with false, all three return to their rest positions.
	/// </summary>
	public void SetDisp( bool disp, bool position = false )
	{
		this.gameObject.SetActive(disp);
		m_BlackObj.SetActive(disp);
		m_SparkObj.SetActive(disp);

		if ( position )
		{
			this.gameObject.transform.localPosition = new Vector3( m_FlameObjPos.x, 0.0f, m_FlameObjPos.z );
			m_BlackObj.transform.localPosition = new Vector3( m_BlackObjPos.x, 0.0f, m_BlackObjPos.z );
			m_SparkObj.transform.localPosition = new Vector3( m_SparkObjPos.x, -100.0f, m_SparkObjPos.z );
		}
		else
		{
			this.gameObject.transform.localPosition = m_FlameObjPos;
			m_BlackObj.transform.localPosition = m_BlackObjPos;
			m_SparkObj.transform.localPosition = m_SparkObjPos;
		}
	}

	public void SetDispFlameBtn( bool disp )
	{
		m_Button_Flame.SetActive( disp );
	}

	/// <summary>
	/// The normal scoop and the flame scoop are shown one at a time.
	/// </summary>
	public void SetDispFlameScoop( bool disp )
	{
		m_Scoop_Main.SetActive( !disp );
		m_Scoop_Flame.SetActive( disp );
	}

	/// <summary>
	/// Update begins the animation on the next frame. Clearing m_IsFlash lets a later
	/// PlayEndGimmick run.
	/// </summary>
	public void PlayGetGimmick()
	{
		SetDisp( true, true );

		m_IsFlash = false;
		m_Step = EStep.eAnimStart;
	}

	public void PlayEndGimmick()
	{
		// After one end flash, further calls are ignored until PlayGetGimmick clears the flag.
		if( m_IsFlash )
		{
			return;
		}

		SetDisp( true, false );

		// ダメージ画面赤WHITEOUT設定
		m_UISpriteWhite.enabled = true;
		
		Color col = m_UISpriteWhite.color;
		col.a = 0.0f;
		m_UISpriteWhite.color = col;
		m_Time = 0.0f;
		// The sprite sits at y 1000 during the flash, and eFlash puts it back at y 0 when it ends.
		m_UISpriteWhite.transform.localPosition = new Vector3( BASE_POS_X, 1000.0f, BASE_POS_Z );
		m_IsFlash = true;
		m_Step = EStep.eFlash;
	}

	/// <summary>
	/// True in every step except eWait, including the end flash.
	/// </summary>
	public bool IsPlaying()
	{
		if( m_Step == EStep.eWait )
		{
			return false;
		}
		return true;
	}
	
	void Start()
	{
	}

	void Update()
	{
		switch( m_Step )
		{
		case EStep.eWait:
			;
			break;
		case EStep.eAnimStart:
			// The game stays paused from here until eEnd sees the whiteout clip finish.
			GameMng.Inst.SetPause( true );
			SetDisp( true, true );

			// 火花以外
			for(int i=0; i<EFFECT_FLAME_MAX; i++)
			{
				m_AnimFlame[i].Play( m_AnimNameFlame[i] );
			}

			// 火花
			for(int i=0; i<EFFECT_SPARK_MAX; i++)
			{
				m_AnimSpark[i].Play( m_AnimNameSpark[i] );
			}

			m_Time = 0.0f;
			// eWhiteIn then polls every frame.
			m_Step = EStep.eWhiteIn;
			break;

		case EStep.eWhiteIn:
			// 火花演出終了時にここに来る
			if( !m_AnimSpark[0].IsPlaying() )
			{
				// 花火以外停止
				for(int i=0; i<EFFECT_FLAME_MAX; i++)
				{
					m_AnimFlame[i].Pause( m_AnimNameFlame[i] );
				}
				
				// 花火停止
				for(int i=0; i<EFFECT_SPARK_MAX; i++)
				{
					m_AnimSpark[i].Pause( m_AnimNameSpark[i] );
				}
				
				m_Step = EStep.eResumeAnim;
			}
			break;

		// Resuming happens on the frame after the pause, so every clip is held for exactly one
		// frame.
		case EStep.eResumeAnim:
			// 花火以外継続
			for(int i=0; i<EFFECT_FLAME_MAX; i++)
			{
				m_AnimFlame[i].Resume( m_AnimNameFlame[i] );
			}
			
			// 花火継続
			for(int i=0; i<EFFECT_SPARK_MAX; i++)
			{
				m_AnimSpark[i].Resume( m_AnimNameSpark[i] );
			}
			m_Step = EStep.eEnd;
			break;

		case EStep.eEnd:
			// Leaving the effect depends on the clip found as Whiteout; its index is a slot
			// index.
			if( !m_AnimFlame[m_Whiteout].IsPlaying() )
			{
				// The gimmick starts and the game unpauses before the overlay hides and the scene
				// resumes play.
				m_Scene.StartGimmick();
				GameMng.Inst.SetPause( false );
				SetDisp( false );
				m_Scene.ResumeGame();
				m_Step = EStep.eWait;
			}
			break;

		case EStep.eFlash:
			// Example: at 0.35 s the alpha is 0.5 × 0.35 / 0.7 = 0.25, at 0.75 s it is 0.75 / 0.8
			// ≈ 0.94, and from 0.8 s on the effect ends.
			m_Time += Time.deltaTime;
			const float beforeEnd = FLAME_BEFORE_END_TIME;
			if( m_Time >= beforeEnd )
			{
				// 終了
				m_Scene.EndGimmick();
				SetDisp( false );

				Color col = m_UISpriteWhite.color;
				col.a = 0.0f;
				m_UISpriteWhite.color = col;
				m_UISpriteWhite.enabled = false;

				// Puts the sprite back at y 0 and leaves it disabled with alpha 0, ready for the
				// next call.
				m_UISpriteWhite.transform.localPosition = new Vector3( BASE_POS_X, 0.0f, BASE_POS_Z );
				m_Step = EStep.eWait;
			}
			else if( m_Time > 0.7f)
			{
				// 白
				Color col = m_UISpriteWhite.color;
				col.a = 1.0f * (m_Time / beforeEnd);
				m_UISpriteWhite.color = col;
			}
			else
			{
				// 赤
				float alpha = 0.7f;
				Color col = m_UISpriteWhite.color;
				col.a = 0.5f * ( m_Time / alpha );
				m_UISpriteWhite.color = col;
			}
			break;
		}
	}
}
