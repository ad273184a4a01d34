/// <summary>
/// Configures one section of the ruins mission field by switching off the child objects its field
/// type does not use. CreateField adds the child object for a slot, reduces the variation by
/// PASSAGE_VAR_NUM, and hands the section to the Create method for its type; unlisted types become
/// plain passages. Plain passages hide all six door parts under d_passage, while a door section
/// hides every door part except the one that matches its type. Doors and plain passages share the
/// same four variations, but a door then swaps variation 2 and 3 by side, so a left door never
/// shows variation03 and a right door never shows variation04.
/// </summary>
public class MFRuins : IMissionFieldCtrl
{
	/// <summary>
	/// SetPassage toggles variation01 to variation04 by this count, and CreateField reduces by the
	/// full count, so doors and plain passages draw from the same four variations.
	/// </summary>
	private const int PASSAGE_VAR_NUM = 4;	//通路のバリエーションの数

	/// <summary>
	/// Handed to the base constructor with a new Step3Walker; not read anywhere else in this class.
	/// </summary>
	private const float PASSAGE_RANGE = 10.0f;

	/* Constructor */
	//------------------------------------------------------------------------
	public MFRuins( UnityEngine.GameObject field, UnityEngine.GameObject mngObj )
		: base( field, mngObj, new Step3Walker(), PASSAGE_RANGE )
	{
	}
	
	/* Public Function */
	//------------------------------------------------------------------------
	

	/* Private Function */
	//------------------------------------------------------------------------

	// 子オブジェクトの生成
	protected override void	CreateField( MissionFieldDefine.EFieldType type, MissionFieldDefine.ECreatePos pos, int passageVar )
	{
		// Has to come first, since the next line reads m_Field at the same pos this call is given.
		AddChildObject(pos, type);	// 子オブジェクトの生成

		UnityEngine.GameObject fieldObj = m_Field[(int)pos].Obj;

		// Gives 0..3 for a non-negative input, e.g. 6 becomes 2; door sections keep this value and
		// only adjust it later in CreateDoor.
		passageVar %= PASSAGE_VAR_NUM;

		// フィールドタイプによって有効にする子オブジェクトを変える。
		switch( type )
		{
			case MissionFieldDefine.EFieldType.eJunction:	CreateJunction( fieldObj );		break;
			case MissionFieldDefine.EFieldType.eDeadEnd:	CreateDeadEnd( fieldObj );		break;
			case MissionFieldDefine.EFieldType.eGoal:		CreateGoal( fieldObj );			break;
			case MissionFieldDefine.EFieldType.eStairDown:	CreateStair( fieldObj, false );	break;
			case MissionFieldDefine.EFieldType.eStairUp:	CreateStair( fieldObj, true );	break;
			case MissionFieldDefine.EFieldType.ePassage:	CreatePassage( fieldObj, passageVar );	break;
			case MissionFieldDefine.EFieldType.eDoorR:		CreateDoor( fieldObj, passageVar, type );	break;
			case MissionFieldDefine.EFieldType.eDoorL:		CreateDoor( fieldObj, passageVar, type );	break;
			case MissionFieldDefine.EFieldType.eDoorR_Mk1:	CreateDoor( fieldObj, passageVar, type );	break;
			case MissionFieldDefine.EFieldType.eDoorL_Mk1:	CreateDoor( fieldObj, passageVar, type );	break;
			case MissionFieldDefine.EFieldType.eDoorR_Mk2:	CreateDoor( fieldObj, passageVar, type );	break;
			case MissionFieldDefine.EFieldType.eDoorL_Mk2:	CreateDoor( fieldObj, passageVar, type );	break;
			// Unlisted types fall back to a plain passage.
			default:										CreatePassage( fieldObj, passageVar );	break;
		}
	}

	// 交差点オブジェクト
	private void	CreateJunction( UnityEngine.GameObject obj )
	{
		// child.
		// d_junction
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );	// 行き止まりオブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );		// ゴールオブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );		// 下階段オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );		// 上階段オブジェクト
		// Only d_junction is left untouched; hiding d_passage also takes its variations and door
		// parts out of view without switching them off one by one.
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );		// 通路オブジェクト
	}
	
	// 行き止まりオブジェクト
	private void	CreateDeadEnd( UnityEngine.GameObject obj )
	{
		// child.
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );	// 交差点オブジェクト
		// d_dead_end
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );			// ゴールオブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );		// 下階段オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );		// 上階段オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );		// 通路オブジェクト
	}

	// Goalオブジェクト
	private void	CreateGoal( UnityEngine.GameObject obj )
	{
		// child.
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );	// 交差点オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );	// 行き止まりオブジェクト
		// d_goal
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );		// 下階段オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );		// 上階段オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );		// 通路オブジェクト
	}

	// 階段オブジェクト
	private void	CreateStair( UnityEngine.GameObject obj, bool isUp )
	{
		// child.
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );		// 交差点オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );		// 行き止まりオブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );			// ゴールオブジェクト
		// d_stair_down, up
		if ( isUp )
		{
			// Only the stair child opposite to isUp is hidden, so the matching one keeps its
			// current state.
			SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );	// 下階段オブジェクト
		}
		else
		{
			SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );	// 上階段オブジェクト
		}
		SetActiveObject( false, obj.transform.FindChild( "d_passage" ).gameObject );		// 通路オブジェクト
	}

	// 扉オブジェクト
	private void	CreateDoor( UnityEngine.GameObject obj, int passageVar, MissionFieldDefine.EFieldType doorType )
	{
		// child.
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );	// 交差点オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );	// 行き止まりオブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );		// ゴールオブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );		// 下階段オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );		// 上階段オブジェクト
		// d_passage
		bool	isDoorSideLeft = false;
		// Each door type hides the other five of the six door parts under d_passage, so only the
		// part that matches the type stays as it was; the L cases also set the left flag that is
		// used below.
		switch( doorType )
		{
			case MissionFieldDefine.EFieldType.eDoorL:
				isDoorSideLeft = true;
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );	// ドア右オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );	// ドア左装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );	// ドア右装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );	// ドア左装飾２オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );	// ドア右装飾２オブジェクト
				break;
			// eDoorR mirrors eDoorL: door_R alone stays and the left flag stays false.
			case MissionFieldDefine.EFieldType.eDoorR:
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );	// ドア左オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );	// ドア左装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );	// ドア右装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );	// ドア左装飾２オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );	// ドア右装飾２オブジェクト
				break;
			// The Mk1 types keep only their own side's mark1 part, and the Mk2 types below keep
			// only their own mark2 part; the plain door_L and door_R objects are hidden in both.
			case MissionFieldDefine.EFieldType.eDoorL_Mk1:
				isDoorSideLeft = true;
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );	// ドア左オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );	// ドア右オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );	// ドア右装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );	// ドア左装飾２オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );	// ドア右装飾２オブジェクト
				break;
			case MissionFieldDefine.EFieldType.eDoorR_Mk1:
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );	// ドア左オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );	// ドア右オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );	// ドア左装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );	// ドア左装飾２オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );	// ドア右装飾２オブジェクト
				break;
			case MissionFieldDefine.EFieldType.eDoorL_Mk2:
				isDoorSideLeft = true;
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );	// ドア左オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );	// ドア右オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );	// ドア左装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );	// ドア右装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );	// ドア右装飾２オブジェクト
				break;
			case MissionFieldDefine.EFieldType.eDoorR_Mk2:
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );	// ドア左オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );	// ドア右オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );	// ドア左装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );	// ドア右装飾１オブジェクト
				SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );	// ドア左装飾２オブジェクト
				break;
			// A type that is not a door hides no door part and counts as right-side; CreateField
			// only sends the six door types here.
			default:
				break;
		}

		// Swaps the two side-specific variations: with passageVar 2 a left door uses 3
		// (variation04), and with 3 a right door uses 2 (variation03). Values 0 and 1 pass through
		// unchanged for both sides.
		if ( isDoorSideLeft && passageVar == 2 )
		{
			passageVar = 3;
		}
		else if ( !isDoorSideLeft && passageVar == 3 )
		{
			passageVar = 2;
		}

		SetPassage( obj, passageVar );
	}

	// 通路オブジェクト
	private void	CreatePassage( UnityEngine.GameObject obj, int passageVar )
	{
		// child.
		SetActiveObject( false, obj.transform.FindChild( "d_junction" ).gameObject );	// 交差点オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_dead_end" ).gameObject );	// 行き止まりオブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_goal" ).gameObject );		// ゴールオブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_stair_down" ).gameObject );		// 下階段オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_stair_up" ).gameObject );		// 上階段オブジェクト

		// d_passage
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L" ).gameObject );	// ドア左オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R" ).gameObject );	// ドア右オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark1" ).gameObject );	// ドア左装飾１オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark1" ).gameObject );	// ドア右装飾１オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_L_mark2" ).gameObject );	// ドア左装飾２オブジェクト
		SetActiveObject( false, obj.transform.FindChild( "d_passage/door_R_mark2" ).gameObject );	// ドア右装飾２オブジェクト
		SetPassage( obj, passageVar );
	}

	// 通路パターン設定
	private void	SetPassage( UnityEngine.GameObject obj, int useVar )
	{
		// Turns the zero-based variation into the one-based child name, e.g. 2 becomes
		// "variation03" through the "00" format.
		useVar++;

		// Every variation is hidden before one is shown, so a reused section never keeps two
		// visible; FindChild returns null for a path it cannot find, so variation01 to variation04
		// must all exist or the .gameObject access throws.
		for( int i = 0; i < PASSAGE_VAR_NUM; i++ )
		{
			SetActiveObject( false, obj.transform.FindChild( "d_passage/variation" + (i + 1).ToString("00")).gameObject );
		}
		SetActiveObject( true, obj.transform.FindChild( "d_passage/variation" + useVar.ToString("00")).gameObject );
	}
	
};
