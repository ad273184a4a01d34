/*
 * Sets up the battle background and both face panels when the scene starts. Start chooses replay
 * or mission atlas and sprite names and loads the background. It then fills the rival's name from
 * the colosseum rival or the mission's virtual enemy, and calls SetFace for the right panel and
 * SetPlayer for the left. SetFace and SetPlayer read frame sprite names stored by Start, so they
 * rely on Start having run first.
 */
using UnityEngine;
using static BattleDefine;

public class CBUIBack : MonoBehaviour
{
    SceneCardBattle m_Scene;

	/// <summary>
	/// Chosen together in Start from isReplayBattle and read later by SetFace and SetPlayer.
	/// </summary>
	string m_Battle_Back_At_load_str;
	string m_Battle_Back_Sp_load_str;
	string m_Battle_FaceFlameHide_Enemy_Sp_load_str;
	string m_Battle_FaceFlameHide_Player_Sp_load_str;

	// Use this for initialization
	void Start ()
    {
        m_Scene	= GameMng.Inst.ThisScene<SceneCardBattle>();

	    // バトル背景設定
		if ( GameMng.Inst.isReplayBattle ) {
			m_Battle_Back_At_load_str = PrefabRoot.UIBattleReplay;
			m_Battle_Back_Sp_load_str = "UIbg_Battle_Replay";
			m_Battle_FaceFlameHide_Enemy_Sp_load_str = "Battle_FaceFlameHide_Enemy_Replay";
			m_Battle_FaceFlameHide_Player_Sp_load_str = "Battle_FaceFlameHide_Player_Replay";
		} else { 
			m_Battle_Back_At_load_str = PrefabRoot.UIBattleMission;
			m_Battle_Back_Sp_load_str = "UIbg_Battle_mission";
			m_Battle_FaceFlameHide_Enemy_Sp_load_str = "Battle_FaceFlameHide_Enemy";
			m_Battle_FaceFlameHide_Player_Sp_load_str = "Battle_FaceFlameHide_Player";
		}

		GameObject m_Battle_back = GameObject.Find( "Battle_Back");
		AtlasLoader ba_load = m_Battle_back.GetComponent<AtlasLoader>();
		// A failed atlas load raises a fatal application error; success needs no action here.
		ba_load.Load(m_Battle_Back_At_load_str, delegate(bool success) { 
			if (!success) {
				ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal); 
				return ;
			}
		});
		UISprite sp = m_Battle_back.GetComponent<UISprite>();
		sp.spriteName = m_Battle_Back_Sp_load_str;

        //対戦モードなら、対戦相手の情報から更新
        if (GameMng.Inst.isColosseumBattle)
        {
            UpdateBattleName();
        }
        else
        {

            // Outside the colosseum the rival name comes from the virtual enemy registered for
            // this mission's battle deck id.
            int battle_deck_id = GameMng.Inst.MissionInfo.BattleDeckID;

            //ミッションなので通常バトルの情報を指定する
            VirtualPlayerInfo data = GameMng.Inst.VirtaulServerInfo.GetVirtualEnemyInfo(battle_deck_id);

            // 相手の情報取得
            GameObject.Find("Face_R/Name_Anchor_R/Battle_Name").GetComponent<UILabel>().SetLavelWithScaling(data.Name);
        }

        SetFace();
        SetPlayer(GameMng.Inst.isColosseumBattle);
    }

    /// <summary>
    /// 対戦相手の情報表示更新
    /// </summary>
    private void UpdateBattleName()
    {
        // Returns at once outside colosseum battles.
        if (!GameMng.Inst.isColosseumBattle) return;
        ColosseumRivalInfo info = GameMng.Inst.ColosseumMng.GetBattleRivalInfo();

        string str_name = info.Name;

        // 相手の情報取得
        GameObject.Find("Face_R/Name_Anchor_R/Battle_Name").GetComponent<UILabel>().SetLavelWithScaling(str_name);
    }

    public void SetFace()
    {
		GameObject m_Right_panel = GameObject.Find( "Face_R");

		UISprite sp_character_icon = m_Right_panel.transform.FindChild( "Face/Battle_Face").GetComponent<UISprite>();

		UISprite sp_character_icon_mission = m_Right_panel.transform.FindChild( "Face/Battle_Face_Mission").GetComponent<UISprite>();

		VirtualPlayerInfo data = m_Scene.EnemyPlaeyrInfo;

        Transform panel_tran = m_Right_panel.transform;
        // Official opponents swap the normal frame and background for the official ones and show
        // the mark; a null opponent counts as not official.
        panel_tran.FindChild("Battle_FaceFlameBG_Enemy").gameObject.SetActive(!(data != null && data.IsOfficial));
        panel_tran.FindChild("Face/Battle_FaceFlame").gameObject.SetActive(!(data != null && data.IsOfficial));
        panel_tran.FindChild("Battle_FaceFlameBG_Official").gameObject.SetActive(data != null && data.IsOfficial);
        panel_tran.FindChild("Name_Anchor_R/Mark_Official").gameObject.SetActive(data != null && data.IsOfficial);

        UISprite sp = panel_tran.FindChild("Face/Battle_FaceFlameHide_Enemy").GetComponent<UISprite>();
        sp.spriteName = m_Battle_FaceFlameHide_Enemy_Sp_load_str;

		// No opponent or a face id of 0 hides the normal icon and leaves the mission icon as it
		// is.
		if(data == null || data.Face == 0)
		{
			//通常の顔アイコン無し
			sp_character_icon.gameObject.SetActive(false);

			return;
		}

		// キャラクター情報取得
		AvatarInfo info = AvatarInfo.GetInfoByID(data.Face);
		if(info == null)
		{
			sp_character_icon.gameObject.SetActive(false);

			return ;
		}
		
        //キャラアイコン付けかえ
		sp_character_icon_mission.gameObject.SetActive(false);
        CharaIconLoadApply cico = m_Right_panel.GetComponentInChildren<CharaIconLoadApply>();
        cico.MY_CHARA = false;
		cico.CHARA_TEMP_ID = data.Face;
        cico.QUEST_ICON = false;
        cico.Reset();
	}

    private void SetPlayer(bool isColosseum)
    {
		GameObject m_Left_panel = GameObject.Find( "Face_L");
        Transform panel_tran = m_Left_panel.transform;

        // Outside the colosseum the left icon loader is reset with character number 0 and not
        // marked as own character.
        if (!isColosseum)
        {
            //アイコン差し替え
            CharaIconLoadApply cico = panel_tran.FindChild("Face/Battle_Face").gameObject.GetComponent<CharaIconLoadApply>();
            cico.MY_CHARA = false;
            cico.CHARA_NO = 0;
            cico.QUEST_ICON = false;
            cico.Reset();
        }

        panel_tran.FindChild("Name_Anchor_L/Battle_Name").gameObject.GetComponent<UILabel>().SetLavelWithScaling( GameMng.Inst.PlayerInfo.Name );

        UISprite sp = panel_tran.FindChild("Face/Battle_FaceFlameHide_Player").GetComponent<UISprite>();
        sp.spriteName = m_Battle_FaceFlameHide_Player_Sp_load_str;
    }
}
