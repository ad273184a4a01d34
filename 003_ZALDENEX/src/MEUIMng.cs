/*
 * Sets up the medal exchange screen. Init binds the scene's info bar and its back button,
 * initializes the list, character and card-detail parts, and shows the medal count. It then loads
 * a background atlas and calls the optional didEnd only from that load's callback. A failed load
 * triggers a reboot, and didEnd is still invoked afterwards.
 */
using System;
using UnityEngine;

public class MEUIMng : MonoBehaviour
{
	[SerializeField]
	private GameObject m_InfoBarBase;
	[SerializeField]
	private MEUIList m_List;
	[SerializeField]
	private MEUIChara m_Chara;
	[SerializeField]
	private MEUICardDetail m_Detail;
	[SerializeField]
	private GameObject m_MedalNumObj;
	[SerializeField]
	private UILabel m_MedalNum;
	[SerializeField]
	private AtlasLoader m_AtlasLoader;

	private SceneMedalExchange m_Scene;

	private UIInfobar m_InfoBar;

	/// <summary>情報バー情報の取得</summary>
	public UIInfobar InfoBar { get { return m_InfoBar; } }

	/// <summary>リスト情報の取得</summary>
	public MEUIList List { get { return m_List; } }

	/// <summary>キャラクター情報の取得</summary>
	public MEUIChara Chara { get { return m_Chara; } }

	/// <summary>カード詳細情報の取得</summary>
	public MEUICardDetail Detail { get { return m_Detail; } }

	/// <summary>メダル取得オブジェクト</summary>
	public GameObject MedalObj { get { return m_MedalNumObj; } }

	/// <summary>メダル取得ラベル</summary>
	public UILabel Medal { get { return m_MedalNum; } }

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(Action didEnd = null)
	{
		m_Scene = GameMng.Inst.ThisScene<SceneMedalExchange>();
		m_InfoBar = UIInfobar.Attach(m_Scene.INFO_BAR, m_InfoBarBase);
		m_InfoBar.Init(true);

		m_InfoBar.SetInformation("RECENT_FIX_MESSAGE_039", true);
		m_InfoBar.SetBntFunction(m_Scene.gameObject, "onBackButton");

		m_List.Init();
		m_Chara.Init();
		m_Detail.Init();

		UpdateMedal();

		// Collects generations 0 and 1 before the atlas load begins.
		GC.Collect(1);

		m_AtlasLoader.Load("At_UIbg_Coliseum", (bool success) =>
		{
			if (!success)
			{
				ZALDENEXApp.SharedInstance.Reboot();
			}

			if (didEnd != null)
			{
				didEnd();
			}
		});
	}

	/// <summary>
	/// メダル数の更新
	/// </summary>
	public void UpdateMedal()
	{
		int hasMeaual = GameMng.Inst.PlayerInfo.Value.Medal;
		// The count is shown as "held/200", e.g. 35 medals gives "35/200"; the 200 is fixed here
		// and not read from player data.
		int maxMeaual = 200;

		m_MedalNum.text = hasMeaual.ToString() + "/" + maxMeaual.ToString();
	}
}
