/// <summary>
/// Configures one section of the park mission field by switching off the child objects its field
/// type does not use, so it ends up as a junction, dead end, goal, stair, plain passage or door
/// section. CreateField is given a type, a slot and a variation number. It adds the child object
/// for that slot, reduces the variation, and hands the section to the Create method for that type.
/// Each Create method hides the other top-level children by name, and the passage and door paths
/// finish in SetPassage, which picks one d_passage/variationNN child to show. Plain passages use
/// variations 01 to 04, while doors always get 05 (right) or 06 (left).
/// </summary>
public class MFPark : IMissionFieldCtrl
{
	/// <summary>
	/// SetPassage hides variation01 up to variation06 by this count; CreateField limits plain
	/// passages to the first PASSAGE_VAR_NUM - 2 of them so the last two stay free for doors.
	/// </summary>
	private const int PASSAGE_VAR_NUM = 6;	//通路のバリエーションの数

	/// <summary>
	/// Passed to the base constructor together with a new Step3Walker for each instance; nothing in
	/// this class reads it again.
	/// </summary>
	private const float PASSAGE_RANGE = 10.0f;

	/* Constructor */
	//------------------------------------------------------------------------
	public MFPark( UnityEngine.GameObject field, UnityEngine.GameObject mngObj )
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
		// Must run before the slot lookup below, because that lookup reads m_Field at the same pos
		// this call is given.
		AddChildObject(pos, type);	// 子オブジェクトの生成

		UnityEngine.GameObject fieldObj = m_Field[(int)pos].Obj;

		// For a non-negative input this keeps the variation in 0..3 (6 - 2 = 4), e.g. 9 becomes 1
		// and is shown as variation02; the door cases overwrite the value anyway.
		passageVar %= PASSAGE_VAR_NUM - 2;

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
			// Any type not listed above, including values outside the enum, is built as a plain
			// passage.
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
		// d_junction is the only top-level child this method leaves alone, so it keeps whatever
		// active state the section object already had.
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
			// Only the stair child opposite to isUp is hidden, so an up stair keeps d_stair_up and
			// a down stair keeps d_stair_down.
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
		// Only eDoorL, eDoorL_Mk1 and eDoorL_Mk2 set the left flag. Every other door type
		// gets the right-door look.
		switch( doorType )
		{
			case MissionFieldDefine.EFieldType.eDoorL:
			case MissionFieldDefine.EFieldType.eDoorL_Mk1:
			case MissionFieldDefine.EFieldType.eDoorL_Mk2:
				isDoorSideLeft = true;
				break;
			case MissionFieldDefine.EFieldType.eDoorR:
			case MissionFieldDefine.EFieldType.eDoorR_Mk1:
				break;
		}

		// The incoming passageVar is thrown away here: left doors use 5 and right doors use 4,
		// which SetPassage turns into variation06 and variation05.
		if ( isDoorSideLeft )
		{
			passageVar = 5;
		}
		else if ( !isDoorSideLeft )
		{
			passageVar = 4;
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
		SetPassage( obj, passageVar );
	}

	// 通路パターン設定
	private void	SetPassage( UnityEngine.GameObject obj, int useVar )
	{
		// Turns the zero-based variation into the one-based child name, e.g. 3 becomes
		// "variation04" through the "00" format.
		useVar++;

		// Every variation is hidden first, so only the one shown below stays active, whatever the
		// section showed before; FindChild returns null for a path it cannot find, so variation01
		// to variation06 must all exist or the .gameObject access throws.
		for( int i = 0; i < PASSAGE_VAR_NUM; i++ )
		{
			SetActiveObject( false, obj.transform.FindChild( "d_passage/variation" + (i + 1).ToString("00")).gameObject );
		}
		SetActiveObject( true, obj.transform.FindChild( "d_passage/variation" + useVar.ToString("00")).gameObject );
	}
	
};
