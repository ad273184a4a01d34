/*
 * Holds the enums naming mission areas, block slots and block types, plus a per-area table of
 * passage variation counts and a random pick of a variation index.
 */
using UnityEngine;

public class MissionFieldDefine
{
	// フィールド種別
	public enum EArea
	{
		eRuins,
		eStation,
		eHospital,
		eStreet,
		eHotel,
		ePark,
		eBill,
		eJail,
		eMax,
	};
	
	// 生成位置
	public enum ECreatePos
	{
		eNear,	// フィールドの半分が描画されている位置
		eFar,	// フィールドの終端が描画されている位置
		eBack,
		eMax
	};
	
	// フィールドタイプ
	public enum EFieldType
	{
		eJunction,		// 分岐点
		eDeadEnd,		// 行き止まり
		eGoal,
		eStairDown,
		eStairUp,
		ePassage,
		eRope,
		eLadder,
		eHole,
		eDoorR,	// 右ドア
		eDoorL,	// 左ドア
		eDoorR_Mk1,	// 右ドア Mk1 (ドアの通路)
		eDoorL_Mk1,	// 左ドア Mk1 (ドアの通路)
		eDoorR_Mk2,	// 右ドア Mk2 (ドアの通路+)
		eDoorL_Mk2,	// 左ドア Mk2 (ドアの通路+)
		eMax
	};
	
	// 通路の種類(背景)
	public enum EPassageType
	{
		eRuins_N_Type1,
		eRuins_N_Type2,
		eRuins_N_WindowL,
		eRuins_N_WindowR,
		eRuins_N_Max,
		
		/// <summary>
		/// Values restart at 0 for each area, so members of different areas share numbers and
		/// should be compared only within one area; for the station, DoorL is 3 and DoorR is 4.
		/// </summary>
		eStation_N_Type1 = 0,
		eStation_N_Type2,
		eStation_N_Type3,
		eStation_N_PassageMax=3,
		eStation_N_DoorL = eStation_N_PassageMax,
		eStation_N_DoorR,
		eStation_N_Max,
		
		eHospetal_N_Type1 = 0,
		eHospetal_N_Type2,
		eHospetal_N_Type3,
		eHospetal_N_Type4,
		eHospetal_N_PassageMax=4,
		eHospetal_N_DoorR = eHospetal_N_PassageMax,
		eHospetal_N_DoorL,
		
		eStreet_N_Type1 = 0,
		eStreet_N_Type2,
		eStreet_N_Type3,
		eStreet_N_Type4,
		eStreet_N_PassageMax=4,
		eStreet_N_DoorL = eStreet_N_PassageMax,
		eStreet_N_DoorR,
		eStreet_N_Max,
		
		eHotel_N_Type1 = 0,
		eHotel_N_Type2,
		eHotel_N_WindowL,
		eHotel_N_WindowR,
		eHotel_N_Max,
		
		ePark_N_Type1 = 0,
		ePark_N_Type2,
		ePark_N_Type3,
		ePark_N_Type4,
		ePark_N_Passage_Max=4,
		ePark_N_DoorR = ePark_N_Passage_Max,
		ePark_N_DoorL,
		
		eBill_N_Type1 = 0,
		eBill_N_Type2,
		eBill_N_Type3,
		eBill_N_Type4,
		eBill_N_Passage_Max=4,
	};
	
	// 通路のバリエーションの最大数
	public static int[] PassageVariationMax =
	{
		4,		// 廃墟
		3,		// 地下シェルター
		4,		// 病院
		4,		// 路地
		4,		// ホテル
		4,		// 公園
		4,		// 高層ビル
	};
	
	public static int GetPassageVar()
	{
		// Integer Random.Range excludes the upper bound; Mathf.Max over the table is 4, so the
		// result is 0 to 3 regardless of area.
		return Random.Range( 0, Mathf.Max( PassageVariationMax ) );
	}
}
