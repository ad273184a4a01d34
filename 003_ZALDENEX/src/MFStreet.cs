/*
 * Builds street-area field blocks from a prefab that holds every block layout as a child group.
 * CreateField adds the block at a slot, and a per-type helper hides every other layout group so
 * only one stays active. Plain passages hide all door objects and keep one of wall variations 1 to
 * 4 through SetPassage. Door blocks keep one door object and force variation 5 or 6 by side. The
 * base controller gets a Step3Walker and a move range of 10.
 */
using UnityEngine;

//==============================
//! @brief 路地ミッション用フィールド管理
//==============================
public class MFStreet : IMissionFieldCtrl
{	
	/// <summary>
	/// Step3Walker maps progress linearly over the whole block, so at progress 0.5 the walk has
	/// covered 5 of the 10 units.
	/// </summary>
	public MFStreet( GameObject field, GameObject mngObj ) : base( field, mngObj, new Step3Walker(), PASSAGE_RANGE )
	{
	}
	
	/// <summary>
	/// Number of variationNN children under d_passage; SetPassage hides variation01 through
	/// variation06 before showing one.
	/// </summary>
	const int PASSAGE_VAR_NUM = 6;
	const float PASSAGE_RANGE = 10f;
	
	/// <summary>
	/// pos picks the m_Field slot that AddChildObject fills, so the child must be added before its
	/// Obj is read below.
	/// </summary>
	protected override void CreateField( MissionFieldDefine.EFieldType type, MissionFieldDefine.ECreatePos pos, int passageVar )
	{
		AddChildObject( pos, type );
		
		GameObject obj = m_Field[ (int)pos ].Obj;
		
		// Keeps the wall choice at 0 to 3, i.e. variation01 to variation04; a value of 7 becomes
		// 3. Door blocks replace it later with 4 or 5.
		passageVar = passageVar % 4;	// バリエーションは4個
		
		switch( type ){
		case MissionFieldDefine.EFieldType.eJunction:	CreateJunction( obj );						break;
		case MissionFieldDefine.EFieldType.eDeadEnd:	CreateDeadEnd( obj );						break;
		case MissionFieldDefine.EFieldType.eGoal:		CreateGoal( obj );							break;
		case MissionFieldDefine.EFieldType.eStairDown:	CreateStair( obj, false );							break;
		case MissionFieldDefine.EFieldType.eStairUp:	CreateStair( obj, true );							break;
		case MissionFieldDefine.EFieldType.ePassage:	CreatePassage( obj, passageVar );			break;
		case MissionFieldDefine.EFieldType.eDoorR:		
		case MissionFieldDefine.EFieldType.eDoorL:	
		case MissionFieldDefine.EFieldType.eDoorR_Mk1:	
		case MissionFieldDefine.EFieldType.eDoorL_Mk1:	
		case MissionFieldDefine.EFieldType.eDoorR_Mk2:	
		case MissionFieldDefine.EFieldType.eDoorL_Mk2:	CreateDoor( obj, passageVar, type );						break;
		// Rope, ladder, hole and any other unlisted type are built as a plain passage.
		default:										CreatePassage( obj, passageVar );			break;
		}
	}
	
	// 分岐パターン
	private void CreateJunction( GameObject obj )
	{
		// Hides every layout group except d_junction; each builder below follows this pattern,
		// leaving its own group active. Every named child must exist in the prefab, since the
		// FindChild result is dereferenced directly.
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );
	}
	// 行き止まりパターン
	private void CreateDeadEnd( GameObject obj )
	{
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );
	}
	// ゴールパターン
	private void CreateGoal( GameObject obj )
	{
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );
	}
	// 階段パターン
	private void CreateStair( GameObject obj, bool isUp )
	{
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		// Only the opposite stair is hidden, leaving d_stair_up for an up stair and d_stair_down
		// for a down stair.
		if( isUp ){
			SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		} else {
			SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		}
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );
	}
	
	private void CreateDoor( GameObject obj, int passageVar, MissionFieldDefine.EFieldType doorType )
	{
		// d_passage stays active because a door block is a passage with a door; only the door
		// objects inside it are switched per type below.
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		
		bool left = false;	// ドアが左側にあるか？ 左壁ドア
		// Each case hides three of the four door objects, leaving one: door_L for eDoorL and
		// eDoorL_Mk2, door_L_mark1 for eDoorL_Mk1, and the matching right-side objects for the R
		// types.
		switch( doorType ){
		case MissionFieldDefine.EFieldType.eDoorL:
			left = true;
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			break;
		case MissionFieldDefine.EFieldType.eDoorR:
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			break;
		case MissionFieldDefine.EFieldType.eDoorL_Mk1:
			left = true;
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			break;
		case MissionFieldDefine.EFieldType.eDoorR_Mk1:
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			break;
		case MissionFieldDefine.EFieldType.eDoorL_Mk2:
			left = true;
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			break;
		case MissionFieldDefine.EFieldType.eDoorR_Mk2:
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
			SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
			break;
		default:
			break;
		}
		
		// Index 4 shows variation05 and index 5 shows variation06, so left-door and right-door
		// blocks each get their own wall, whatever passageVar was passed in.
		if( left ){
			passageVar = 4;	// 壁紙バリエーションを強制的に上書いて変えてる
		} else if( !left ){
			passageVar = 5;
		}
		
		SetPassage( obj, passageVar );
	}
	
	// 通路パターン
	private void CreatePassage( GameObject obj, int passageVar )
	{
		// Hides the other layout groups and all four door objects, leaving a doorless passage
		// whose wall is one of variation01 to variation04.
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );
		
		SetPassage( obj, passageVar );
		
		passageVar++;	// ドアでは加えない ドア見えてたら物置見えないから
	}
	
	/// <summary>
	/// useVar is zero-based and is raised by one to match the 01-based child names, so 0 shows
	/// variation01 and 5 shows variation06.
	/// </summary>
	private void SetPassage( GameObject obj, int useVar )
	{
		// 使うパターンを残して消す
		useVar++;
		// Hides all six first so exactly one variation is active afterwards.
		for( int i = 0; i < PASSAGE_VAR_NUM; i++ ){
			SetActiveObject( false, obj.transform.FindChild( "d_passage/variation" + (i+1).ToString("00") ).gameObject );
		}
		// ToString("00") pads to two digits, building paths like d_passage/variation03.
		SetActiveObject( true, obj.transform.FindChild( "d_passage/variation" + useVar.ToString("00") ).gameObject );
	}
}
