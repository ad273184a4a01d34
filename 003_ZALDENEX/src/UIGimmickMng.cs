/*
 * Creates and owns the single UI gimmick for the current hunt stage and forwards display,
 * animation and gameplay calls to it. Init stores the stage and starts a coroutine. The coroutine
 * additively loads the stage's gimmick scene, creates the matching component, and then sets the
 * flag that IsInitEnd reports. Until that flag is set, InVisible does nothing. The other calls
 * switch on the stored stage and act on that stage's component.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ギミックマネージャ
/// </summary>
public class UIGimmickMng : MonoBehaviour
{
	//------------------------------------------------------------
	//
	//------------------------------------------------------------
	[SerializeField]
	private HEnemyEmitter			m_EnemyEmitter;
	[SerializeField]
	private GimmickEmitter			m_GimmickEmmiter;

	/// <summary>
	/// Set true at the end of LoadGimmick on every path, including the early exits that load no
	/// gimmick.
	/// </summary>
	private bool					m_Init = false;

	private HuntDefine.EStage		m_StageGimmick;
	private UIGimmickGraveyard		m_UIGimmickGraveyard;
	private UIGimmickCasino			m_UIGimmickCasino;
	private UIGimmickCarrier		m_UIGimmickCarrier;
	private UIGimmickBallPark		m_UIGimmickBallPark;
	private UIGimmickPrison			m_UIGimmickPrison;
	private UIGimmickMetroEx		m_UIGimmickMetroEx;

	/// <summary>
	/// 初期化終了したか
	/// </summary>
	public bool IsInitEnd
	{
		get { return m_Init; }
	}
	/// <summary>
	/// 墓場
	/// </summary>
	public UIGimmickGraveyard Graveyard
	{
		get { return m_UIGimmickGraveyard; }
	}

	//
	public UIGimmickCasino Casino
	{
		get { return m_UIGimmickCasino; }
	}
	public UIGimmickCarrier Carrier 
	{
		get { return m_UIGimmickCarrier; }
	}

	//-----------------------------
	/// <summary>
	/// 球場
	/// </summary>
	public UIGimmickBallPark BallPark 
	{
		get { return m_UIGimmickBallPark; }
	}

	//-----------------------------
	/// <summary>
	/// 刑務所
	/// </summary>
	public UIGimmickPrison Prison
	{
		get { return m_UIGimmickPrison; }
	}

	//-----------------------------
	/// <summary>
	/// メトロ(拡張版)
	/// </summary>
	public UIGimmickMetroEx MetroEx
	{
		get { return m_UIGimmickMetroEx; }
	}

	//------------------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="stageGimmick"></param>
	/// <param name="uimng"></param>
	public void Init( int stageGimmick, UIMng uimng )
	{
		// ギミックステージを保存
		m_StageGimmick = (HuntDefine.EStage)stageGimmick;

		// ギミックシーンをロード
		StartCoroutine( "LoadGimmick", uimng );
	}

	//-----------------------------
	/// <summary>
	/// 非表示
	/// </summary>
	public void InVisible()
	{
		// Initで処理が実行されていないので処理を入れない
		if( m_Init == false )
		{
			return;
		}

		// 非表示状態に
		if( m_UIGimmickGraveyard != null )
		{
			m_UIGimmickGraveyard.InVisible();
		}

		if( m_UIGimmickCasino != null )
		{
			m_UIGimmickCasino.InVisible();
		}

		if( m_UIGimmickBallPark != null )
		{
			m_UIGimmickBallPark.InVisible();
		}

		if( m_UIGimmickPrison != null )
		{
			m_UIGimmickPrison.InVisible();
		}

		if( m_UIGimmickMetroEx != null )
		{
			m_UIGimmickMetroEx.InVisible();
		}
	}

	/// <summary>
	/// 表示制御
	/// </summary>
	/// <param name="disp"></param>
	public void SetDisp( bool disp, bool isGameStart = false )
	{
		switch(m_StageGimmick)
		{
		case HuntDefine.EStage.eJungle:
			DispJungle( disp, isGameStart );
			break;

		case HuntDefine.EStage.eCasino:
			DispCasino( disp );
			break;

		case HuntDefine.EStage.eBallPark:
			// Ball park and prison are only hidden here; a true disp leaves them unchanged.
			if( !disp && m_UIGimmickBallPark != null )
			{
				m_UIGimmickBallPark.InVisible();
			}
			break;

		case HuntDefine.EStage.ePrison:
			if( !disp && m_UIGimmickPrison != null )
			{
				m_UIGimmickPrison.InVisible();
			}
			break;

		case HuntDefine.EStage.eMetroEx:
			if( m_UIGimmickMetroEx != null )
			{
				m_UIGimmickMetroEx.SetDisplay( disp );
			}
			break;

		// Other stages, including event stages that got a graveyard in LoadGimmick, use the jungle
		// display path when the graveyard exists.
		default:
			if( m_UIGimmickGraveyard != null )
			{
				DispJungle( disp, isGameStart );
			}
			break;
		}
	}

	/// <summary>
	/// チュートリアルでUIギミックを表示しないようにする
	/// </summary>
	/// <param name="isOn"></param>
	public void SetEnableButton( bool isOn, bool isDamage )
	{
		// During the tutorial the buttons stay as they are; only after it ends does the MetroEx
		// grenade button follow isOn and isDamage.
		if( !TutorialMng.Inst.IsEnd )
		{
			// 進行中はボタンをロックしない
			return;
		}

		switch(m_StageGimmick)
		{
		case HuntDefine.EStage.eMetroEx:
			// 手榴弾のボタンを制御
			m_UIGimmickMetroEx.Button.SetGrenadeButton( isOn, isDamage );
			break;
		}
	}

	/// <summary>
	/// 演出再生
	/// </summary>
	public void PlayAnim()
	{
		switch(m_StageGimmick)
		{
		case HuntDefine.EStage.eJungle:
			PlayJungle();
			break;

		default:
			if( m_UIGimmickGraveyard != null )
			{
				PlayJungle();
			}
			break;
		}
	}

	/// <summary>
	/// 演出中か
	/// </summary>
	/// <returns></returns>
	public bool IsPlaying()
	{
		switch(m_StageGimmick)
		{
		case HuntDefine.EStage.eJungle:
			return IsPlayJungle();

		default:
			if( m_UIGimmickGraveyard != null )
			{
				return IsPlayJungle();
			}
			break;
		}

		return true;
	}

	public void ExecGimmick( HuntDefine.EStage stage, HuntCardInfo cardInfo )
	{
		// Each card goes to the stored stage's gimmick: casino coins, a ball park pitcher or a
		// prison dog house; other stages ignore it.
		switch(m_StageGimmick)
		{
		case HuntDefine.EStage.eCasino:
			Casino.AddCoin( cardInfo );
			break;

		case HuntDefine.EStage.eBallPark:
			BallPark.CreatePitcher( cardInfo );
			break;

		case HuntDefine.EStage.ePrison:
			Prison.CreateDogHouse( cardInfo );
			break;

		}
	}



	//============================================================
    //  Private functions
    //============================================================
	/// ジャングル表示
	private void DispJungle( bool disp, bool isGameStart )
	{
		// ゲーム開始時はもろもろ考えて、表示しない
		if( isGameStart == true )
		{
			return;
		}

		// Both the graveyard and its flame meter must exist before either display is changed.
		if( m_UIGimmickGraveyard == null || m_UIGimmickGraveyard.FlameMeter == null )
		{
			return;
		}

		// ジャングルギミック
		m_UIGimmickGraveyard.SetDisplayFlame( disp );
		m_UIGimmickGraveyard.FlameMeter.SetDisp( disp );
	}

	//--------------------------
	/// カジノの表示制御
	private void DispCasino( bool disp )
	{
		if( m_UIGimmickCasino == null )
		{
			return;
		}

		m_UIGimmickCasino.gameObject.SetActive( disp );
		if( disp == false )
		{
			// コインギミックのコインを全て消去する
			// 飛んでるコインは破棄するしかない
			UICasinoBase[] coinList = FindObjectsOfType<UICasinoBase>() as UICasinoBase[];
			foreach(UICasinoBase coin in coinList)
			{
				coin.Dispose();
			}
		}
	}

	//============================
	private void PlayJungle()
	{
		m_UIGimmickGraveyard.PlayGetGimmick();
	}

	//---------------
	/// 演出中か
	private bool IsPlayJungle()
	{
		return m_UIGimmickGraveyard.IsPlaying();
	}



	//============================
	/// ギミック読み込み
	private IEnumerator LoadGimmick( UIMng uimng )
	{
		// A negative stage or an unfinished tutorial loads nothing, so a hunt started during the
		// tutorial gets no stage gimmick.
		if( m_StageGimmick < 0 || !TutorialMng.Inst.IsEnd )
		{
			// ステージギミックの指定がない
			m_Init = true;
			yield break;
		}

		// Stage value 0 also loads no gimmick scene.
		if( m_StageGimmick == 0 )
		{
			// 昼
			m_Init = true;
			yield break;
		}




		string sceneName = string.Empty;

		// Gimmick scene names start at index 5 + stage in Define.SCENE_NAME; for example, stage
		// value 2 reads entry 7.
		sceneName = Define.SCENE_NAME[5 + (int)m_StageGimmick];
		yield return StartCoroutine( AppMng.Inst.LoadLevelAdditiveAsync( sceneName ) );

		switch( m_StageGimmick )
		{
		case HuntDefine.EStage.eNewYork:
			break;

		case HuntDefine.EStage.eJungle:
			// 墓場
			m_UIGimmickGraveyard = UIGimmickGraveyard.Create( uimng );
			break;

		case HuntDefine.EStage.eCasino:
			m_UIGimmickCasino = UIGimmickCasino.Create( uimng );
			break;

		case HuntDefine.EStage.eCarrier:
			m_UIGimmickCarrier = UIGimmickCarrier.Create( uimng, m_EnemyEmitter );
			break;

		case HuntDefine.EStage.eBallPark:
			m_UIGimmickBallPark = UIGimmickBallPark.Create( uimng, m_EnemyEmitter, m_GimmickEmmiter );
			break;

		case HuntDefine.EStage.ePrison:
			m_UIGimmickPrison = UIGimmickPrison.Create( uimng, m_EnemyEmitter );
			break;

		case HuntDefine.EStage.eMetroEx:
			m_UIGimmickMetroEx = UIGimmickMetroEx.Create( uimng );
			break;

		default:
			// Stage values from 7 upward that match no case get the graveyard only when the hunt
			// info reports event stage gimmick 1.
			if( (int)m_StageGimmick >= 7 )
			{
				if( GameMng.Inst.HuntInfo.IsEventStageGimmick( 1 ) )
				{
					// 墓場
					m_UIGimmickGraveyard = UIGimmickGraveyard.Create( uimng );
				}
			}
			break;
		}

		m_Init = true;
	}
}
