/*
 * Shows the colosseum rival list popup. Open instantiates the prefab and chooses between two Init
 * overloads. While the tutorial is unfinished, the first builds a fixed five-rival tutorial list
 * with league name index 0. Otherwise the second uses the given league, or the joined one, for its
 * title sprites, chain count and rivals. Each rival panel's DidEnter is forwarded to this view's
 * DidEnter event, so the owner handles battle entry for every row through one subscription.
 * Dispose clears that event and destroys the object.
 */
using System;
using UnityEngine;

public class UIColMatchingList : MCView , IDisposable
{
	/// <summary>
	/// Upper bound for the number shown in the chain label.
	/// </summary>
	private const int CHAIN_COUNTER_STOP = 999;

	[SerializeField]
	private UISprite _BgSprite;

    [SerializeField]
    private AtlasLoader _AtlasLoader;

    // ================================================================================
    // delegates
    // ================================================================================
    public event Action<ColosseumRivalInfo, Action<bool>> DidEnter;

    // FPSの文字が被ったりするのでヘッダーをオフセットさせるための変数
    public Vector3 bgHeadOffset
    {
        get
        {
            return _BgSprite.transform.localPosition;
        }
    }

    // ================================================================================
    // static public methods
    // ================================================================================
    public static UIColMatchingList Open(ColosseumLeagueInfo leagueInfo = null)
    {
		
		var go = Instantiate(MCSceneAssets.Load("Colosseum/UIColRivalList")) as GameObject;
		var ret = go.GetComponent<UIColMatchingList>();
		
        // チュートリアルフラグを見てチュートリアルのリストを表示するか切り替える
        if (! TutorialMng.Inst.IsEnd)
        {
            ret.Init();
        }
        else
        {
            ret.Init(leagueInfo);
        }

		return	ret;
    }

    
    // ================================================================================
    // IDisposable members
    // ================================================================================
    public void Dispose()
    {
        DidEnter = null;

        GameObject.Destroy(this.gameObject);
    }

    // ================================================================================
    // private methods
    // ================================================================================
    private void Init()
    {
        InitInternalLabel(false);

		Transform	tr = transform.FindChild("Anchor/Panel/Popup_MatuhingList");


		UISprite	sprite;
		sprite = tr.FindChild("Rank_Label/coliseum_List_LankLow").gameObject.GetComponent<UISprite>();
		sprite.spriteName = ColosseumDefine.GetTexName_TitleBar(0);
		sprite = tr.FindChild("Rank_Label/Text_Lank_Low").gameObject.GetComponent<UISprite>();
		sprite.spriteName = ColosseumDefine.GetTexName_TitleLeagueName(0);


        // Widget sprite names are set before the load; the atlas file is AtlasFileName with the
        // index appended, e.g. index 0 adds "0".
        SetAtlasLoader(0);
        _AtlasLoader.Load(_AtlasLoader.AtlasFileName + 0, null);
		setChainLabel (TutorialMng.Inst.Colosseum.GetBattleCount ());
		CreateList ();
    }

    private void Init(ColosseumLeagueInfo info)
    {
        // 渡されていないときは、設定済みのリーグで設定
        if (info == null)
        {
            // After this fallback info must be non-null, since its fields are read without checks
            // below.
            info = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
        }

        InitInternalLabel(false);

		Transform	tr = transform.FindChild("Anchor/Panel/Popup_MatuhingList");


		UISprite	sprite;
		sprite = tr.FindChild("Rank_Label/coliseum_List_LankLow").gameObject.GetComponent<UISprite>();
        sprite.spriteName = ColosseumDefine.GetTexName_TitleBar(info.NameIndex);
		sprite = tr.FindChild("Rank_Label/Text_Lank_Low").gameObject.GetComponent<UISprite>();
        sprite.spriteName = ColosseumDefine.GetTexName_TitleLeagueName(info.NameIndex);


        SetAtlasLoader(info.NameIndex);
        _AtlasLoader.Load(_AtlasLoader.AtlasFileName + info.NameIndex, null);
        setChainLabel (info.EventChain);
        CreateList (info);
    }

    /// <summary>
    /// Needs at least two widgets: entry 0 takes the title bar and entry 1 the league name, the
    /// same two names Init sets on the header sprites.
    /// </summary>
    private void SetAtlasLoader(int nameIndex)
    {
        _AtlasLoader._Widgets[0]._SpriteName = ColosseumDefine.GetTexName_TitleBar(nameIndex);
        _AtlasLoader._Widgets[1]._SpriteName = ColosseumDefine.GetTexName_TitleLeagueName(nameIndex);
    }
	
	/// <summary>
	/// chain is reduced modulo 60 first: 75 shows 15, while 61 becomes 1 and hides the label's
	/// parent. A value of 0, 1 or a negative value also hides it, since C# % keeps the sign.
	/// </summary>
	private void setChainLabel(int chain)
	{
		chain %= 60;
		if (chain > 1) {
			if (chain > CHAIN_COUNTER_STOP) {
				chain = CHAIN_COUNTER_STOP;
			}
			Labels["Label_Battle"].text = chain.ToString();
		} else {
			Labels["Label_Battle"].transform.parent.gameObject.SetActive(false);
		}

	}

    /// <summary>
    /// リストを作る処理（チュートリアル用）
    /// </summary>
    private void CreateList ()
    {
		// Collects generations 0 and 1 before the panels are created.
		System.GC.Collect (1);

        var grid = GetComponentInChildren<UIGrid>();

        var prefab = MCSceneAssets.Load("Colosseum/UIColRivalPanel") as GameObject;
		var prefab_frame = MCSceneAssets.Load("Colosseum/Tutorial_RivalPointFrame") as GameObject;

        // カード欄の作成
        GameObject targetObj = null;
        //チュートリアルリーグ情報の作成
        ColosseumTutorialRivalInfo targetInfo = null;
        UIColRivalPnl script = null;
        // Always five tutorial rivals; TutorialDefine.i_RivalBonusPoint needs at least five
        // entries.
        for(int i = 0 ; i < 5 ;++i)
        {
             var dec = TutorialMng.Inst.Colosseum.GetDeckInfo(i);
             targetInfo = new ColosseumTutorialRivalInfo(i,
												         Localization.Localize(dec.enemy_name),
												         0, 
                                                         dec.enemy_chara_id,
                                                         dec.enemy_attack,
                                                         TutorialDefine.i_RivalBonusPoint[i]);

            targetObj = Instantiate(prefab) as GameObject;
            // The custom format gives names such as "r_00003" for i = 3.
            targetObj.name = i.ToString("r_00000");
            targetObj.transform.parent = grid.transform;
            targetObj.transform.localPosition = Vector3.zero;
            targetObj.transform.localScale = Vector3.one;

            script = targetObj.GetComponent<UIColRivalPnl>();
            script.Init(targetInfo);

            //ポイントの部分の点滅をセット
            if(TutorialMng.Inst.Colosseum.GetBattleCount() == 0){
                var frame = Instantiate(prefab_frame) as GameObject;
                ParentChild.MakeParentChild(targetObj.transform.FindChild("Bonus").gameObject,frame);
                frame.AddComponent<BlinkAnim>();
				frame.GetComponent<UISprite>().enabled = false;
			}

			SetPanelDelegate(script);
        }

        grid.Reposition();
    }

    /// <summary>
    /// リストを作る処理
    /// </summary>
    private void CreateList (ColosseumLeagueInfo info)
    {
		System.GC.Collect (1);

        var grid = GetComponentInChildren<UIGrid>();
        var prefab = MCSceneAssets.Load("Colosseum/UIColRivalPanel") as GameObject;

        // カード欄の作成
        GameObject targetObj = null;
        //リーグ情報の作成
        ColosseumRivalInfo targetInfo = null;
        UIColRivalPnl script = null;
        // The rival count is read once before the loop.
        for(int i = 0, max = GameMng.Inst.ColosseumMng.GetJoinLeagueRivalNum() ; i < max ; i++)
        {
            targetInfo = GameMng.Inst.ColosseumMng.GetJoinLeagueRivalInfoByIdx (i);

            targetObj = Instantiate(prefab) as GameObject;
            // Named by SessionIndex, e.g. 12 becomes "r_00012".
            targetObj.name = targetInfo.SessionIndex.ToString("r_00000");
            targetObj.transform.parent = grid.transform;
            targetObj.transform.localPosition = Vector3.zero;
            targetObj.transform.localScale = Vector3.one;

            script = targetObj.GetComponent<UIColRivalPnl>();
            script.Init(targetInfo);

			SetPanelDelegate(script);
        }

        grid.Reposition();
    }

    /// <summary>
    /// Forwards a panel's entry request to this view's DidEnter. The check happens at call time, so
    /// subscribers added after the list was built still receive it, and nothing is forwarded after
    /// Dispose.
    /// </summary>
    private void SetPanelDelegate(UIColRivalPnl com)
    {
        com.DidEnter += (ColosseumRivalInfo obj, System.Action<bool> didEnd)=>
        {
            if (DidEnter != null)
            {
                DidEnter (obj, didEnd);
            }
        };
    }
}
