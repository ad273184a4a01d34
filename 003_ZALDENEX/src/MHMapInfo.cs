using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Map of a multi-hunt field: a grid of squares (where enemies pop, where they may not walk, raised
/// ground, where they head for) and the shelters placed on it. Written by the map editor and read
/// from the downloaded map file (MsgPackFileRW), so the data are plain public fields.
/// </summary>
public class MHMapInfo
{
	/// <summary>World size of one square.</summary>
	public const float SQUARE_SIZE = 1.0f;

	/// <summary>
	/// One square of the grid. The default value (no square) has IsValidData false.
	/// </summary>
	public struct MHEventSquaresInfo
	{
		public int PosIndexX;
		public int PosIndexY;
		public int HorizontalGridCount;
		public int VerticalGridCount;
		public bool IsPop;
		public int PopIndex;
		public int[] PopSilhouetteList;
		public int Height;
		public bool IsBanMove;
		public bool IsUpland;
		public bool IsArrive;
		public bool IsValidData;

		public MHEventSquaresInfo( int x, int y, int horizontalGridCount, int verticalGridCount, int[] silhouetteList )
		{
			PosIndexX			= x;
			PosIndexY			= y;
			HorizontalGridCount	= horizontalGridCount;
			VerticalGridCount	= verticalGridCount;
			IsPop				= false;
			PopIndex			= -1;
			PopSilhouetteList	= ( silhouetteList != null ) ? (int[])silhouetteList.Clone() : new int[0];
			Height				= 0;
			IsBanMove			= false;
			IsUpland			= false;
			IsArrive			= false;
			IsValidData			= true;
		}

		/// <summary>World position of the square's centre.</summary>
		public Vector3 Position()
		{
			return MHMapInfo.Position( PosIndexX, PosIndexY, HorizontalGridCount, VerticalGridCount );
		}

		/// <summary>Enemies pop here (pop index, silhouettes that may pop, height they pop at).</summary>
		public void SetPop( bool isPop, int popIndex, int[] silhouetteList, int height )
		{
			IsPop				= isPop;
			PopIndex			= popIndex;
			PopSilhouetteList	= ( silhouetteList != null ) ? (int[])silhouetteList.Clone() : new int[0];
			Height				= height;
		}

		public void SetBanMove( bool isBanMove )
		{
			IsBanMove = isBanMove;
		}

		public void SetUpland( bool isUpland, int height )
		{
			IsUpland	= isUpland;
			Height		= height;
		}

		public void SetArrive( bool isArrive )
		{
			IsArrive = isArrive;
		}

		public void Dump()
		{
			Debug.Log( "[MHEventSquaresInfo] (" + PosIndexX + "," + PosIndexY + ") pop:" + IsPop + "/" + PopIndex
				+ " height:" + Height + " ban:" + IsBanMove + " upland:" + IsUpland + " arrive:" + IsArrive );
		}
	}

	/// <summary>
	/// A shelter object put on the map.
	/// </summary>
	public struct MHShelterInfo
	{
		public int Index;
		public int ObjectIndex;
		public bool IsShelterRide;
		public bool IsShelterPop;
		public Vector3 Position;
		public Vector3 Angles;
		public Vector3 Scale;
		public float Height;

		public MHShelterInfo( int index, int objectIndex, bool isRide, bool isPop, Vector3 position, Vector3 angles, Vector3 scale, float height )
		{
			Index			= index;
			ObjectIndex		= objectIndex;
			IsShelterRide	= isRide;
			IsShelterPop	= isPop;
			Position		= position;
			Angles			= angles;
			Scale			= scale;
			Height			= height;
		}
	}

	public List<MHEventSquaresInfo> SquaresInfo;
	public List<MHShelterInfo> ShelterInfo;
	public int HorizontalGridCount;
	public int VerticalGridCount;

	/// <summary>
	/// Empty map (filled by the file reader).
	/// </summary>
	public MHMapInfo()
	{
		SquaresInfo	= new List<MHEventSquaresInfo>();
		ShelterInfo	= new List<MHShelterInfo>();
	}

	/// <summary>
	/// A plain grid: one square of each cell, nothing set on them.
	/// </summary>
	public MHMapInfo( int horizontalGridCount, int verticalGridCount ) : this()
	{
		HorizontalGridCount	= horizontalGridCount;
		VerticalGridCount	= verticalGridCount;
		for( int y = 0; y < verticalGridCount; ++y )
		{
			for( int x = 0; x < horizontalGridCount; ++x )
			{
				SquaresInfo.Add( new MHEventSquaresInfo( x, y, horizontalGridCount, verticalGridCount, null ) );
			}
		}
	}

	public MHMapInfo( MHEventSquaresInfo[] squares, MHShelterInfo[] shelters, int horizontalGridCount, int verticalGridCount ) : this()
	{
		HorizontalGridCount	= horizontalGridCount;
		VerticalGridCount	= verticalGridCount;
		if( squares != null )
		{
			SquaresInfo.AddRange( squares );
		}
		if( shelters != null )
		{
			ShelterInfo.AddRange( shelters );
		}
	}

	/// <summary>
	/// World position of a square's centre; the grid is centred on the origin.
	/// </summary>
	public static Vector3 Position( int x, int y, int horizontalGridCount, int verticalGridCount )
	{
		return new Vector3( ( x - ( horizontalGridCount - 1 ) * 0.5f ) * SQUARE_SIZE, 0f, ( y - ( verticalGridCount - 1 ) * 0.5f ) * SQUARE_SIZE );
	}

	/// <summary>
	/// The pop square with this pop index (default value if there is none).
	/// </summary>
	public MHEventSquaresInfo GetEventSquaresInfo( int popIndex )
	{
		return SquaresInfo.Find( info => info.IsPop && info.PopIndex == popIndex );
	}

	/// <summary>
	/// The column runs down the middle of the grid.
	/// </summary>
	public bool IsCenterLine( int x )
	{
		return x == HorizontalGridCount / 2;
	}
}
