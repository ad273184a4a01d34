/*
 * Builds one field segment by adding a child object at a slot through the base class and then
 * hiding the models under it that do not match the requested type. CreateField overrides the base
 * entry point. It registers the child with AddChildObject, reads it back from m_Field, reduces the
 * variation with % 4, and dispatches on type to a Create* helper. The passage and door helpers
 * finish in SetPassage, which leaves one of four numbered variation children active. Doors keep
 * the caller's variation except for a swap between 2 and 3 that depends on the door's side, so
 * passages and doors share the same four variations.
 */
using UnityEngine;

/// <summary>
/// IMissionFieldCtrl is used as a base class: the constructor chains to it and CreateField
/// overrides it.
/// </summary>
public class MFHotel : IMissionFieldCtrl
{
	/// <summary>
	/// Four variation children, variation01..04. The % 4 in CreateField keeps non-negative input
	/// inside this range, and the door swap only trades 2 and 3, so no higher index is ever
	/// requested.
	/// </summary>
	private const int PASSAGE_VAR_NUM = 4;
	/// <summary>
	/// Passed to the base constructor along with a new Step3Walker; nothing in this class reads it
	/// again.
	/// </summary>
	private const float PASSAGE_RANGE = 10.0f;

	public MFHotel(
		GameObject field,
		GameObject mngObj)
		: base(
			field,
			mngObj,
			new Step3Walker(),
			PASSAGE_RANGE )
	{
	}

	//====================================================
	/// <summary>
	/// フィールドを生成
	/// </summary>
	//====================================================
	protected override void CreateField(
		MissionFieldDefine.EFieldType type, 
		MissionFieldDefine.ECreatePos pos, 
		int passageVar )
	{
		// フィールド情報を設定
		AddChildObject( pos, type );
		
		// 参照しやすいようにオブジェクトを格納
		GameObject obj = m_Field[ (int)pos ].Obj;
		
		//--------------
		// バリエーション
		//--------------
		passageVar = passageVar % 4;

		//--------------
		// ロケーションの生成
		//--------------
		switch ( type )
		{
		// For non-negative input, passageVar is 0..3 here, while negatives stay negative under
		// C#'s %. Only the passage, door and default branches pass it on.
		case MissionFieldDefine.EFieldType.eJunction:	 /// 十字路
			CreateJunction( obj );
			break;
		case MissionFieldDefine.EFieldType.eDeadEnd:	 /// 袋小路
			CreateDeadEnd( obj );
			break;
		case MissionFieldDefine.EFieldType.eGoal:		 /// 出口
			CreateGoal( obj );
			break;
		case MissionFieldDefine.EFieldType.eStairDown:	 /// 階段
			CreateStair( obj, false );
			break;
		// Both stair kinds share CreateStair, and the flag decides which stair model survives.
		case MissionFieldDefine.EFieldType.eStairUp:	 /// 階段
			CreateStair( obj, true );
			break;
		case MissionFieldDefine.EFieldType.ePassage:	 /// 通路
			CreatePassage( obj, passageVar );
			break;
		// The six door kinds fall through to one call that receives the exact type, so the right
		// door child can be kept.
		case MissionFieldDefine.EFieldType.eDoorR:		 /// 右の扉
		case MissionFieldDefine.EFieldType.eDoorL:			/// 左の扉
		case MissionFieldDefine.EFieldType.eDoorR_Mk1:		/// 右の扉
		case MissionFieldDefine.EFieldType.eDoorL_Mk1:		/// 左の扉
		case MissionFieldDefine.EFieldType.eDoorR_Mk2:		/// 右の扉
		case MissionFieldDefine.EFieldType.eDoorL_Mk2:		/// 左の扉
			CreateDoor( obj, passageVar, type );
			break;
		// Unlisted types fall back to a plain passage.
		default:		 /// オブジェクトが未作成の場合、通路を生成
			CreatePassage( obj, passageVar );
			break;
		}
	}

	//====================================================
	/// <summary>
	/// 十字路を生成
	/// </summary>
	//====================================================
	private void CreateJunction( GameObject obj )
	{
		// 不要モデルを除去
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		// Only d_junction is left. Hiding d_passage as a whole makes the variation irrelevant.
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );
	}
	
	//====================================================
	/// <summary>
	/// 袋小路を生成
	/// </summary>
	//====================================================
	private void CreateDeadEnd( GameObject obj )
	{
		// 不要モデルを除去
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		// Leaves only d_dead_end among the five location models.
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );
	}
	
	//====================================================
	/// <summary>
	/// ゴールを生成
	/// </summary>
	//====================================================
	private void CreateGoal( GameObject obj )
	{
		// 不要モデルを除去
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		// Leaves only d_goal among the five location models.
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );
	}
	
	//====================================================
	/// <summary>
	/// 奈落・上り階段を生成
	/// </summary>
	//====================================================
	private void CreateStair( GameObject obj, bool isUp )
	{
		// 不要モデルを除去
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		// isUp keeps d_stair_up by hiding d_stair_down; otherwise the reverse.
		if ( isUp )
		{
			SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		}
		else
		{
			SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		}
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );
	}
	
	//====================================================
	/// <summary>
	/// 扉を生成
	/// </summary>
	//====================================================
	private void CreateDoor( GameObject obj, int passageVar, MissionFieldDefine.EFieldType doorType )
	{
		// 不要モデルを除去
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		// d_passage is left visible, because a door is a passage plus one door child kept below.
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		
		/// 戻る扉の生成
		bool toDeadEnd = false;
		// Each case hides five of the six door children, keeping the one named by the type. For
		// example, eDoorR keeps door_R, eDoorL_Mk1 keeps door_L_mark1 and eDoorR_Mk2 keeps
		// door_R_mark2.
		switch (doorType)
		{
		    case MissionFieldDefine.EFieldType.eDoorL:
				// Only left-hand kinds set toDeadEnd, and that flag decides which way the
				// variation swap below goes.
				toDeadEnd = true;
				/// 左手用の戻る扉
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );
			    break;
		    case MissionFieldDefine.EFieldType.eDoorR:
				/// 右手用の戻る扉
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );
			    break;
			    
		    case MissionFieldDefine.EFieldType.eDoorL_Mk1:
				toDeadEnd = true;
				/// 左手用の戻る扉
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );
			    break;
			    
		    case MissionFieldDefine.EFieldType.eDoorR_Mk1:
				/// 右手用の戻る扉
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );
			    break;
			
		    case MissionFieldDefine.EFieldType.eDoorL_Mk2:
				toDeadEnd = true;
				/// 左手用の戻る扉
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );
			    break;
			    
		    case MissionFieldDefine.EFieldType.eDoorR_Mk2:
				/// 右手用の戻る扉
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			    SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );
			    break;
			    
		    default:
			    break;
		}
		
		/// 右と左で描画内容を変える
		// 戻るルートなら順路を強制変更する
		if( toDeadEnd && passageVar == 2 )
		{
			// A left door with passageVar 2 is moved to 3, so it shows variation04 instead of
			// variation03. Values 0 and 1 pass through, so left doors show 01, 02 or 04.
			passageVar = 3;
		}
		else if ( !toDeadEnd && passageVar == 3 )
		{
			// A right door with 3 is moved to 2, so it shows variation03 instead of variation04.
			// Right doors therefore show 01, 02 or 03, while plain passages can still use all
			// four.
			passageVar = 2;
		}
		
		// パッセージ
		SetPassage( obj, passageVar );		
	}
	
	//====================================================
	/// <summary>
	/// 通路を生成
	/// </summary>
	//====================================================
	private void CreatePassage( GameObject obj, int passageVar )
	{
		// 不要モデルを除去
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		// A plain passage hides all six door children.
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );
		SetPassage( obj, passageVar );
	}

	/// <summary>
	/// useVar is 0-based, and the increment maps it onto the 1-based child names.
	/// </summary>
	private void SetPassage( GameObject obj, int useVar ) // 通路の形状
	{
		// 表示するやつ
		useVar++;
		// Every variation is hidden first, so that only the one enabled next stays active.
		for( int i = 0; i < PASSAGE_VAR_NUM; i++ )
		{
			SetActiveObject( false, obj.transform.FindChild( "d_passage/variation" + (i+1).ToString("00") ).gameObject );
		}
		// ToString("00") pads the number to two digits: passageVar 3 becomes
		// "d_passage/variation04", the highest child this class uses.
		SetActiveObject( true, obj.transform.FindChild( "d_passage/variation" + useVar.ToString("00") ).gameObject );
	}
}
