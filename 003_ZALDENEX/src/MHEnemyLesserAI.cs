/*
 * Plans a grid path for one small enemy and keeps it as a list of waypoints. Init loads the AI
 * table row for the given id and picks the arrival square nearest the start. It then builds an
 * MHEnemyAStar search, in shortest or detour mode according to the row's movement value. A
 * coroutine on this component then repeats the search once per frame until it reports success.
 * After that it copies each resulting step into _PosInfo and fires the didEnd callback. Callers
 * then step through the stored waypoints with SetNextPos, and Dispose releases the list and the
 * search object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ElbeRix.Unity;
using ZALDENEX.Net;

/// <summary>
/// MHEnemyLesserAI
/// MH3M-OBS1-415
/// ミニ敵AIクラス
/// </summary>
public class MHEnemyLesserAI : MonoBehaviour
{
	/// <summary>
	/// Starts false in Init and only SetChangeReaction turns it on; nothing in this class turns it
	/// back off.
	/// </summary>
	public bool IsChangeReaction{ get; private set; }

	/// <summary>
	/// Casts the before_reaction column of the loaded AI row, so it is only valid after Init and
	/// before Dispose.
	/// </summary>
	public EReactionAction ReactionAction{ get { return (EReactionAction)_EnemyAIList.before_reaction; } }

	public EReaction	Reaction { get { return (EReaction)_EnemyAIList.reaction; } }

	public ETarget		Target { get { return (ETarget)_EnemyAIList.target; } }

	public EMovement	Movement { get { return (EMovement)_EnemyAIList.movement; } }

	/// <summary>
	/// Holds default(MHEnemyAIPosInfo), with IsValid false, until SetNextPos first assigns it.
	/// </summary>
	public MHEnemyAIPosInfo CurrentAIPosInfo{ get; private set; }

	/// <summary>
	/// Completion callback stored by Init and invoked once by the SearchRoot coroutine after the
	/// path is copied.
	/// </summary>
	private Action _DidEnd;

	private List<MHEnemyAIPosInfo> _PosInfo;

	private Tm_multiplay_enemy_ai_list _EnemyAIList;

	private MHEnemyAStar _EnemyAStar;

	/// <summary>
	/// Copied from the map in Init so each waypoint can turn grid indices back into a world
	/// position.
	/// </summary>
	private int _HorizontalGridCount;
	private int _VerticalGridCount;

	public enum EReaction
	{
		Walk,
		Run,
	}

	public enum EReactionAction
	{
		Walk,
		Run,
	}

	public enum ETarget
	{
		Player,
		NPC,
		Near,
	}

	/// <summary>
	/// EMovement
	/// </summary>
	public enum EMovement
	{
		/// <summary>
		/// 最短
		/// </summary>
		Shortest,

		/// <summary>
		/// 迂回
		/// </summary>
		Detour,
	}

	/// <summary>
	/// MHEnemyAIPosInfo
	/// </summary>
	public struct MHEnemyAIPosInfo
	{
		public bool IsValid{ get; private set; }

		public bool IsArrive{ get; private set; }

		MHEnemyAStar.MHPosInfo _PosInfo;

		public int   MoveIndexX{ get { return _PosInfo.MoveIndexX; } }
		public int   MoveIndexY{ get { return _PosInfo.MoveIndexY; } }
		public float JumpHeight{ get { return _PosInfo.JumpHeight; } }

		private int _HorizontalGridCount;
		private int _VerticalGridCount;

		/// <summary>
		/// Any instance built through this constructor has IsValid true; a defaulted struct keeps
		/// it false, which tells real waypoints from empty ones.
		/// </summary>
		public MHEnemyAIPosInfo (int posX, int posY, float jumpHeight, int horizontalGridCount, int verticalGridCount )
		{
			IsValid = true;
			IsArrive = false;

			_PosInfo = new MHEnemyAStar.MHPosInfo(posX, posY, jumpHeight);

			_HorizontalGridCount = horizontalGridCount;
			_VerticalGridCount = verticalGridCount;
		}

		public void SetArrivePos()
		{
			IsArrive = true;
		}

		/// <summary>
		/// Converts the stored grid indices to world space using the grid size captured at
		/// construction.
		/// </summary>
		public Vector3 Position()
		{
			return MHMapInfo.Position ( MoveIndexX, MoveIndexY, _HorizontalGridCount, _VerticalGridCount );
		}
	}

	#region Publicメソッド

	/// <summary>
	/// Các điều kiện bắt đầu tìm đường.
	/// </summary>
	public void Init  ( int AI_ID, float attackRange, MHMapInfo.MHEventSquaresInfo firstPosInfo, MHMapInfo mapInfo, Action didEnd )
	{
		_DidEnd = didEnd;

		// Must run before the AStar is built, because the Movement property used below reads this
		// row.
		_EnemyAIList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayEnemyAIList ( AI_ID );

		_PosInfo = new List<MHEnemyAIPosInfo> ();

		_HorizontalGridCount = mapInfo.HorizontalGridCount;
		_VerticalGridCount = mapInfo.VerticalGridCount;

		IsChangeReaction = false;

		// Fills _ArrivePosInfo, which the AStar constructor needs as its goal, so this call has to
		// come first.
		SetArrivePos ( firstPosInfo, mapInfo );

		var movePosInfo = new MHEnemyAStar.MHPosInfo ( firstPosInfo.PosIndexX, firstPosInfo.PosIndexY, firstPosInfo.Height );

		// The last argument is true for EMovement.Shortest and false for Detour.
		_EnemyAStar = new MHEnemyAStar ( mapInfo, movePosInfo, _ArrivePosInfo, (Movement == EMovement.Shortest) );

		// The search runs on this MonoBehaviour, so Init returns before any waypoint exists; wait
		// for didEnd before calling SetNextPos.
		StartCoroutine ( SearchRoot ( mapInfo ) );
	}

	public void Dispose ()
	{
		_EnemyAIList = null;

		if ( _PosInfo != null )
		{
			_PosInfo.Clear ();
			_PosInfo = null;
		}

		if ( _EnemyAStar != null )
		{
			_EnemyAStar.Dispose ();
			_EnemyAStar = null;
		}
	}

	public void SetChangeReaction ()
	{
		IsChangeReaction = true;
	}

	public void SetNextPos ()
	{
		CurrentAIPosInfo = _PosInfo.Dequeue ();
	}

	#endregion

	#region Privateメソッド

	private MHEnemyAStar.MHPosInfo _ArrivePosInfo = new MHEnemyAStar.MHPosInfo();

	/// <summary>
	/// Đặt tọa độ đến
	/// </summary>
	private void SetArrivePos ( MHMapInfo.MHEventSquaresInfo firstPosInfo, MHMapInfo mapInfo )
	{
		int setArrivePosX = 0;
		int setArrivePosY = 0;

		// Resets the goal to (0, 0) first, so a map with no arrival squares leaves the goal at the
		// origin cell.
		_ArrivePosInfo = new MHEnemyAStar.MHPosInfo ( 0, 0, 0 );

		// Đặt tọa độ gần nhất.
		SetNearArrivePos ( firstPosInfo, mapInfo, ref setArrivePosX, ref setArrivePosY );

		_ArrivePosInfo.Set ( setArrivePosX, setArrivePosY, 0 );
	}

	/// <summary>
	/// Đặt tọa độ gần.
	/// </summary>
	/// <param name="firstPosInfo">First position info.</param>
	/// <param name="mapInfo">Map info.</param>
	private void SetNearArrivePos ( MHMapInfo.MHEventSquaresInfo firstPosInfo, MHMapInfo mapInfo, ref int setArrivePosX, ref int setArrivePosY )
	{
		// Gathers every square flagged as an arrival point; these are the candidates for the goal.
		var arriveInfo = mapInfo.SquaresInfo.FindAll ( info => info.IsArrive );

		if ( arriveInfo == null || arriveInfo.Count == 0 )
		{
			return;
		}

		int arrivePosX;
		int arrivePosY;

		int firstPosX = firstPosInfo.PosIndexX;
		int firstPosY = firstPosInfo.PosIndexY;

		// Distances are Manhattan distances in grid cells, |dx| + |dy|, seeded from the first
		// candidate.
		arrivePosX = Mathf.Abs (arriveInfo [ 0 ].PosIndexX - firstPosX);
		arrivePosY = Mathf.Abs (arriveInfo [ 0 ].PosIndexY - firstPosY);

		setArrivePosX = arriveInfo [ 0 ].PosIndexX;
		setArrivePosY = arriveInfo [ 0 ].PosIndexY;

		for ( int i = 1; i < arriveInfo.Count; ++i )
		{
			int nowPosX = Mathf.Abs (arriveInfo [ i ].PosIndexX - firstPosX);
			int nowPosY = Mathf.Abs (arriveInfo [ i ].PosIndexY - firstPosY);
			
			// Strict comparison keeps the earlier candidate on ties. From start (2,3), candidates
			// (5,3) and (1,1) both score 3, so (5,3) wins.
			if ( arrivePosX + arrivePosY > nowPosX + nowPosY )
			{
				arrivePosX = nowPosX;
				arrivePosY = nowPosY;
				
				setArrivePosX = arriveInfo [ i ].PosIndexX;
				setArrivePosY = arriveInfo [ i ].PosIndexY;
			}
		}
	}

	/// <summary>
	/// Tìm kiếm một tuyến đường.
	/// </summary>
	/// <param name="mapInfo">Map info.</param>
	private IEnumerator SearchRoot ( MHMapInfo mapInfo )
	{
		int counter;
		// Allows up to 10001 attempts, one per frame; if none succeeds, the code below still
		// copies whatever steps PosInfo holds and fires the callback.
		for ( counter = 0; counter <= 10000; ++counter )
		{
			if ( _EnemyAStar.SearchRoot () )
			{
				break;
			}
			
			yield return null;
		}
		
		// Appends the steps in the order the search stored them, so _PosInfo follows that same
		// order.
		for ( int i = 0; i < _EnemyAStar.PosInfo.Count; ++i )
		{
			// AIに情報セットする.
			SetAIPosInfo ( _EnemyAStar.PosInfo [ i ] );
		}
		
		// 終了.
		if ( _DidEnd != null )
		{
			_DidEnd.Invoke ();
		}
	}

	/// <summary>
	/// Đặt thông tin vị trí AI.
	/// </summary>
	private void SetAIPosInfo ( MHEnemyAStar.MHPosInfo posInfo )
	{
		// Wraps a search step together with this map's grid size so the waypoint can compute its
		// own world position.
		var aiPosInfo = new MHEnemyAIPosInfo
			(
			posInfo.MoveIndexX,
			posInfo.MoveIndexY,
			posInfo.JumpHeight,
			_HorizontalGridCount,
			_VerticalGridCount
			);

		_PosInfo.Add ( aiPosInfo );
	}

	#endregion

}
