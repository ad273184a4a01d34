/*
 * Sets up the battle screen's background and both face panels when the object starts. Start first
 * picks replay or mission asset names into the four string fields. It then loads the background
 * atlas and fills in the enemy name on the right side. The enemy's data comes from the colosseum
 * deck, the practice deck or the mission's virtual enemy, checked in that order. SetFace and
 * SetPlayer read those fields and get the same branch flags, so they must run after the selection.
 */
using UnityEngine;

/// <summary>
/// チュートリアル用の背景アニメーション.
/// </summary>
public class CBUIBackTutorial : MonoBehaviour
{
	/// <summary>
	/// 戦闘背景のプレハブ名.
	/// </summary>
	private string m_Battle_Back_At_load_str;

	/// <summary>
	/// ミッション戦背景のスプライト名.
	/// </summary>
	private string m_Battle_Back_Sp_load_str;

	/// <summary>
	/// エネミー顔吹き出しスプライト名.
	/// </summary>
	private string m_Battle_FaceFlameHide_Enemy_Sp_load_str;

	/// <summary>
	/// プレイヤー顔吹き出しスプライト名.
	/// </summary>
	private string m_Battle_FaceFlameHide_Player_Sp_load_str;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		// A replay uses the replay background prefab and frame sprites; every other battle uses
		// the mission variants.
		if ( GameMng.Inst.isReplayBattle )
		{
			m_Battle_Back_At_load_str		 		= PrefabRoot.UIBattleReplay;
			m_Battle_Back_Sp_load_str				= "UIbg_Battle_Replay";
			m_Battle_FaceFlameHide_Enemy_Sp_load_str	= "Battle_FaceFlameHide_Enemy_Replay";
			m_Battle_FaceFlameHide_Player_Sp_load_str	= "Battle_FaceFlameHide_Player_Replay";
		}
		else
		{
			m_Battle_Back_At_load_str		 		= PrefabRoot.UIBattleMission;
			m_Battle_Back_Sp_load_str				= "UIbg_Battle_mission";
			m_Battle_FaceFlameHide_Enemy_Sp_load_str	= "Battle_FaceFlameHide_Enemy";
			m_Battle_FaceFlameHide_Player_Sp_load_str	= "Battle_FaceFlameHide_Player";
		}

		GameObject battle_back_sp		= GameObject.Find("Battle_Back");
		AtlasLoader Atlas_Loader	= battle_back_sp.GetComponent<AtlasLoader>();
		// The load result arrives through the callback, and a failed background load puts the
		// whole app into the fatal error state.
		Atlas_Loader.Load(m_Battle_Back_At_load_str, delegate(bool success) {
			if( success == false ){
				ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
			}
		});
		battle_back_sp.GetComponent<UISprite>().spriteName	= m_Battle_Back_Sp_load_str;
		bool isColosseum			= GameMng.Inst.isColosseumBattle;
		// Both flags are read every time, and colosseum wins when both are true.
		bool isPracBattle			= TutorialMng.Inst.Colosseum.GetPracticeBattle();
		// Stays 0 for a mission battle, where SetFace never reads it.
		int icon_id				= 0;
		
		if( isColosseum )
		{	//コロシアム時
			ZALDENEX.Net.TutorialBattleDeck_list colo_deck_info	= TutorialMng.Inst.Colosseum.GetDeckInfo();
			string enemy_name			= Localization.Localize( colo_deck_info.enemy_name );
			//プレイヤーアイコンは顔神を表示する.
			icon_id				= AvatarInfo.GetInfoByID( colo_deck_info.enemy_chara_id ).No;
			UILabel enemy_name_label	= GameObject.Find("Face_R/Name_Anchor_R/Battle_Name").GetComponent<UILabel>();
			enemy_name_label.SetLavelWithScaling( enemy_name );
		}
		else if( isPracBattle == true )
		{	//プラックチュートリアル時
			ZALDENEX.Net.TutorialBattleDeck_list prac_battle_info	= TutorialMng.Inst.Colosseum.GetPracticeDeckInfo();
			string enemy_name			= Localization.Localize( prac_battle_info.enemy_name );
			//プレイヤーアイコンは顔神を表示する.
			icon_id				= AvatarInfo.GetInfoByID( prac_battle_info.enemy_chara_id ).No;
			UILabel enemy_name_label	= GameObject.Find("Face_R/Name_Anchor_R/Battle_Name").GetComponent<UILabel>();
			enemy_name_label.SetLavelWithScaling( enemy_name );
		}
		else
		{	//ミッション
			// A mission enemy's name is taken as stored from the virtual server info, keyed by the
			// mission's battle deck id, and is not passed through Localize.
			int deck_id				= GameMng.Inst.MissionInfo.BattleDeckID;
			VirtualPlayerInfo		enemy_info		= GameMng.Inst.VirtaulServerInfo.GetVirtualEnemyInfo( deck_id );
			UILabel enemy_name_label	= GameObject.Find("Face_R/Name_Anchor_R/Battle_Name").GetComponent<UILabel>();
			enemy_name_label.SetLavelWithScaling( enemy_info.Name );
		}
		
		// The same flags go to SetFace so the face branch matches the name branch above.
		SetFace	( isColosseum, isPracBattle, icon_id );
		SetPlayer( isColosseum );
	}
	
	//顔部分
	private void SetFace( bool isColosseum, bool isPracBattle, int iconId )
	{
		// Face_R holds the enemy side.
		GameObject obj		= GameObject.Find("Face_R");
		Transform objTr		= obj.transform;
		CharaIconLoadApply icon_worker;
		
		// The colosseum and practice branches do the same thing: show the generic face, hide the
		// mission face, and point its icon loader at the enemy's icon number.
		if( isColosseum == true )
		{	//コロシアム
			objTr.FindChild("Face/Battle_Face").gameObject.SetActive(true);
			objTr.FindChild("Face/Battle_Face_Mission").gameObject.SetActive(false);
			icon_worker				= obj.transform.FindChild("Face/Battle_Face").gameObject.GetComponent<CharaIconLoadApply>();
			// The three fields are set before Reset, so the loader sees the new number when it
			// resets.
			icon_worker.MY_CHARA	= false;
			icon_worker.CHARA_NO	= iconId;
			icon_worker.QUEST_ICON	= false;
			icon_worker.Reset();
		}
		else if ( isPracBattle == true )
		{	//プラックチュートリアル時
			objTr.FindChild("Face/Battle_Face").gameObject.SetActive(true);
			objTr.FindChild("Face/Battle_Face_Mission").gameObject.SetActive(false);
			icon_worker				= obj.transform.FindChild("Face/Battle_Face").gameObject.GetComponent<CharaIconLoadApply>();
			icon_worker.MY_CHARA	= false;
			icon_worker.CHARA_NO	= iconId;
			icon_worker.QUEST_ICON	= false;
			icon_worker.Reset();
		}
		else
		{	//ミッション
			// A mission battle shows its own face object and leaves the icon loader untouched.
			objTr.FindChild("Face/Battle_Face").gameObject.SetActive(false);
			objTr.FindChild("Face/Battle_Face_Mission").gameObject.SetActive(true);
		}
		
		// The frame sprite is the replay or normal name chosen in Start.
		objTr.FindChild("Face/Battle_FaceFlameHide_Enemy").GetComponent<UISprite>().spriteName = m_Battle_FaceFlameHide_Enemy_Sp_load_str;
	}
	
	//プレイヤー部分
	private void SetPlayer( bool isColosseum )
	{
		// Face_L holds the player side.
		GameObject obj		= GameObject.Find("Face_L");
		Transform objTr		= obj.transform;
		
		// Outside the colosseum the left icon is reset with number 0; in the colosseum it keeps
		// whatever the scene already set.
		if( isColosseum == false )
		{	//コロシアム以外
			CharaIconLoadApply icon_worker = obj.transform.FindChild("Face/Battle_Face").gameObject.GetComponent<CharaIconLoadApply>();
			icon_worker.MY_CHARA = false;
			icon_worker.CHARA_NO = 0;
			icon_worker.QUEST_ICON = false;
			icon_worker.Reset();
		}
		
		UILabel player_name_label	= obj.transform.FindChild("Name_Anchor_L/Battle_Name").GetComponent<UILabel>();
		// The player's name is set in every battle type.
		player_name_label.SetLavelWithScaling( GameMng.Inst.PlayerInfo.Name );
		objTr.FindChild("Face/Battle_FaceFlameHide_Player").GetComponent<UISprite>().spriteName = m_Battle_FaceFlameHide_Player_Sp_load_str;
	}
}
