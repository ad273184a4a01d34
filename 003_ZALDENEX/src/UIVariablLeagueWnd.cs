/*
 * League selection window that builds one button per league: from the active colosseum rules when
 * no template ID is given, and otherwise from that template's league list. A tapped button passes
 * its league number as a string to onLeagueName, which converts it to ELeague, raises DidTap and
 * disposes the window. With only one active league, the panel is made invisible and no open
 * animation runs; SingleLeagueSettings then picks that league directly. The background sprite is
 * stretched by the number of rows, up to DISPLAY_LEAGUE_NUM.
 */
using UnityEngine;

public class UIVariablLeagueWnd : UIColosseumTypeWnd
{
	/// <summary>
	/// Cap on the rows used to grow the background; seven leagues with a 100 interval still grow it
	/// by only 500.
	/// </summary>
	private const int DISPLAY_LEAGUE_NUM = 5;

	[SerializeField]	private UIVariableLeagueBtn		_BtnPrefab;
	[SerializeField]	private UIGrid					_Grid;
	[SerializeField]	private GameObject				_Header;
	[SerializeField] 	private float					_HeightInterval = 100f;

	public bool HeaderVisible { set { _Header.SetActive(value); } }

	/// 生成
	public static UIVariablLeagueWnd OpenVariable()
	{
		GameObject obj = (GameObject)MonoBehaviour.Instantiate(MCSceneAssets.Load(PrefabRoot.EditRoot + "EditWnd/UILeagueVariableWnd"));
		UIVariablLeagueWnd wnd = obj.GetComponent<UIVariablLeagueWnd>();
		// Template ID 0 means the buttons come from the active colosseum rules.
		wnd.Init(0);
		return wnd;
	}

	/// 生成(リーグ指定)
	public static UIVariablLeagueWnd OpenVariableByTemplateId(int colosseumTemplateId)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(PrefabRoot.EditRoot + "EditWnd/UILeagueVariableWnd")) as GameObject;
		var wnd = obj.GetComponent<UIVariablLeagueWnd>();
		wnd.Init(colosseumTemplateId);
		return wnd;
	}

	/// <summary>
	/// Replaces the base Init, so no atlas is loaded and no tutorial arrow is added here; template
	/// ID 0 is used.
	/// </summary>
	public override void Init()
	{
		Init(0);
	}

	private void Init(int colosseumTemplateId = 0)
	{
		InitInternalSprite();
		
		this.SetLeague(colosseumTemplateId);
		InitInternalButton();
		
		// 選択できるリーグが0-1リーグのみの場合「対戦リーグ選択」SystemMessageを表示させない
		if (colosseumTemplateId == 0)
		{
			ColosseumRuleInfo ColosseumInfo = GameMng.Inst.ColosseumMng.ActiveInfo;
			if (null != ColosseumInfo && 1 == ColosseumInfo.LeagueNum)
			{
				return;
			}
		}

		// ボタン一旦無効化
		foreach (UIButtonMessage btn in Buttons.Values)
		{
			btn.SetEnable( false );
		}
		
		//オープンモーションを取る
		Dialog_DispAction com = this.gameObject.AddComponent<Dialog_DispAction>();
		com.Init(this.transform.FindChild("Anchor/Panel/Obj").gameObject);
		com.DidOpen = () => {
			// ボタン有効化
			foreach (UIButtonMessage btn in Buttons.Values)
			{
				btn.SetEnable( true );
			}
		};
		com.DidClose = () => {
			Destroy();
		};
		com.Open();
	}

	protected void SetLeague(int colosseumTemplateId = 0)
	{
		// 全体の透明度を下げて（0で）見えないようにしてからメッセージ名前変える
		var panel = GetComponentInChildren<UIPanel>();
		// Counts the buttons created; it numbers them in the first branch and sizes the background
		// in both.
		int i = 0;
		if (colosseumTemplateId == 0)
		{
			ColosseumRuleInfo ColosseumInfo = GameMng.Inst.ColosseumMng.ActiveInfo;
			if (null == ColosseumInfo)
			{
				// With no active rules, no buttons are made, and the grid and background are left
				// untouched.
				return;
			}
			else if(1 == ColosseumInfo.LeagueNum)
			{
				panel.alpha = 0;
				return;
			}

			for (int index = 0; index < ColosseumInfo.LeagueNum; ++index)
			{
				var ruleInfo = ColosseumInfo.GetRuleAtDisplayIdx( index );
				if (null == ruleInfo)
				{
					continue;
				}

				// リーグ名(LG_)配置
				var btn_ = Object.Instantiate(this._BtnPrefab) as UIVariableLeagueBtn;
				btn_.transform.parent = this._Grid.transform;
				// The counter gives consecutive numbers 0, 1, 2 and skips null rules, so numbers
				// may differ from display indices.
				btn_.Init( i++, ruleInfo.NameIdx );

				var terget_ = btn_.GetComponent<ButtonMessageReaction>();
				terget_.DidCall = delegate () {
					// ruleInfo is declared inside the loop, so each button's closure sends its own
					// league.
					this.onLeagueName(ruleInfo.NameIdx.ToString());
					// Every collider in the grid is disabled, so a second tap cannot select
					// another league.
					var list = this._Grid.transform.GetComponentsInChildren<Collider>();
					foreach (var tmp in list)
					{
						tmp.enabled = false;
					}
				};
			}
		}
		else
		{
			ZALDENEX.Net.Tm_colosseum_league_list[] ColosseumList = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeagueList(colosseumTemplateId);
			
			for (int index = 0; index < ColosseumList.Length; ++index)
			{
				var ruleInfo = ColosseumList [index];
				
				// リーグ名(LG_)配置
				var btn_ = Object.Instantiate(this._BtnPrefab) as UIVariableLeagueBtn;
				btn_.transform.parent = this._Grid.transform;
				// The button is named by sort_index here, while i still counts rows for the
				// background height.
				btn_.Init( ruleInfo.sort_index, ruleInfo.name_index );
				i++;

				var terget_ = btn_.GetComponent<ButtonMessageReaction>();
				terget_.DidCall = delegate () {
					// This branch sends league_index, while the other branch sends NameIdx.
					this.onLeagueName(ruleInfo.league_index.ToString());
					var list = this._Grid.transform.GetComponentsInChildren<Collider>();
					foreach (var tmp in list)
					{
						tmp.enabled = false;
					}
				};
			}
		}

		this._Grid.cellHeight = this._HeightInterval;
		this._Grid.Reposition();
		//アニメーション終了時の座標になるので対応
		this.Sprites["bg"].transform.localScale += new Vector3(0,Mathf.Min(i, DISPLAY_LEAGUE_NUM) * this._HeightInterval,0);
	}

	public override void SingleLeagueSettings()
	{
		ColosseumRuleInfo ColosseumInfo = GameMng.Inst.ColosseumMng.ActiveInfo;
		if (null == ColosseumInfo)
		{
			return;
		}
		else if(1 != ColosseumInfo.LeagueNum)
		{
			return;
		}

		// 1リーグのみなら
		var ruleInfo = ColosseumInfo.GetRuleAt( 0 );
		// The "00" format gives, say, "03", which Convert.ToInt32 in onLeagueName turns back into
		// 3.
		this.gameObject.SendMessage("onLeagueName", ruleInfo.NameIdx.ToString("00"));
		return;
	}

	void onLeagueName(string nameIdx)
	{
		if(this.DidTap != null)
		{
			int alignment = 0;
			
			// Since alignment is 0, the league value equals the parsed number.
			int name = alignment + System.Convert.ToInt32(nameIdx);
			// If DidTap is null, nothing is raised and the window stays open.
			this.DidTap((ColosseumDefine.ELeague)name);
			this.Dispose();
		}
	}

	void OnDispOpen()
	{
		foreach (var item in Buttons.Values)
		{
			item.SetEnable( true );
		}
	}

	void OnDispClose()
	{
		Destroy();
	}
}
