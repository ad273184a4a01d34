/*
 * Controls the medal exchange scene. Start initializes the UI manager; when it is ready, the
 * character entrance plays and the screen fades in, and Start also hooks up the Android back
 * button. SetCardDetail switches between the card detail panel and the list and medal display, and
 * m_IsOpenDetail stops repeated switches to the same state. The back button closes an open detail
 * first and otherwise leaves for the colosseum.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneMedalExchange : SceneBase
{
	#region parameter
	/// <summary>
	/// UI管理
	/// </summary>
	[SerializeField]
	private MEUIMng m_UIMng = null;

	/// <summary>
	/// 詳細を開いているかどうか
	/// </summary>
	private bool m_IsOpenDetail = false;

	#endregion //End parameter
	public void SetCardDetail( bool isOpen = false, int templeteID = 0, int personal = 0 )
	{
		System.GC.Collect( 1 );
		// A call for the state already current returns right after the GC pass.
		if( m_IsOpenDetail == isOpen ) { return; }
		m_IsOpenDetail = isOpen;
		if( isOpen )
		{
			// Opening waits for the card data load, and the list and medal object are hidden only
			// in that callback, while m_IsOpenDetail is already true. Closing takes effect at
			// once.
			m_UIMng.Detail.SetCardDetail( templeteID, personal, () => {
				m_UIMng.Detail.SetDisplay( true );
				StartCoroutine( m_UIMng.List.SetDisplay( false ) );
				m_UIMng.MedalObj.SetActive( false );
			} );
		}
		else
		{
			m_UIMng.Detail.SetDisplay( false );
			StartCoroutine( m_UIMng.List.SetDisplay( true ) );
			m_UIMng.MedalObj.SetActive( true );
		}
	}

	/// <summary>
	/// リストを再取得して更新する
	/// </summary>
	public void UpdateForExpire()
	{
		m_UIMng.List.UpdateList( true );
	}

	/// <summary>
	/// メダル表示の更新
	/// </summary>
	public void UpdateExChange()
	{
		m_UIMng.UpdateMedal();
	}

	// Use this for initialization
	void Start ()
	{
		m_UIMng.Init( () => {
			m_UIMng.Chara.PlayTweenMove();
			GraphicsMng.Inst.Fade.In( 0.3f );
			System.GC.Collect( 2 );
		} );

		// Androidバックボタン登録
		var btn = gameObject.AddComponent<AndroidHardButton>();
		btn.DidBack += new System.Action(()=>{
			onBackButton();
		});
		// Links the hardware back key to the on-screen Button_Back object.
		btn.Back_LinkObject = GameObject.Find("Button_Back");
	}

	/// <summary>
	/// Androidバックボタンが押された時のCallback
	/// </summary>
	private void onBackButton()
	{
		//詳細が開いていた場合、閉じて戻る
		if (m_IsOpenDetail)
		{
			SetCardDetail( false );
			return;
		}

		SceneColosseum.GoToColosseum(
            () =>
            {
                AppMng.Inst.SetNextScene(Define.EScene.eColosseum, 0.3f, 0.1f, 0.3f);
            }
        );
    }
}
