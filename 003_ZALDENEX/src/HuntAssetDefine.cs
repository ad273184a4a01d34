/// <summary>
/// HuntAssetDefine class.
/// </summary>
public class HuntAssetDefine
{
	/// <summary>
	/// Each EG enum here pairs with the string array that follows it: a member's value is the index
	/// of its object name, and eMax equals the array length, e.g. EGMetro.eBarrelExp = 1 selects
	/// "BarrelExp" and EGMetro.eMax = 2.
	/// </summary>
	public enum EGMetro
	{
		eBarrel		= 0,
		eBarrelExp,
		eMax,
	}
	public static string[]	METRO_OBJ_NAME		= { "Barrel", "BarrelExp"};
	//-------------------------------------------
	public enum EGGrave
	{
		eFlame		= 0,
		eFlameIcon,
		eMax,
	}
	public static string[]	GRAVE_OBJ_NAME		= { "Flame", "FlameIcon" };	
	//-------------------------------------------
	public enum EGCasino
	{
		eCoin		= 0,
		eStun,
		eMax,
	}
	public static string[]	CASINO_OBJ_NAME		= { "Coin", "Stun" };
	//-------------------------------------------
	public enum EGCarrier
	{
		eParachute	= 0,
		eRelief,
		eAir,
		eMax,
	}
	public static string[]	CARRIER_OBJ_NAME	= { "Parachute", "Relief", "Air" };
	//-------------------------------------------
	public enum EGBallpark
	{
		eBallIcon	= 0,
		ePitcher,
		eMax,
	}
	public static string[]	BALLPARK_OBJ_NAME	= { "BallIcon", "Pitcher" };
	/// <summary>Index into BALLPARK_OBJ_NAME.</summary>
	public enum EBallParkObj
	{
		/// <summary>
		/// Uses the same indices as EGBallpark, so eBall = 0 also selects "BallIcon" and ePitcher =
		/// 1 selects "Pitcher".
		/// </summary>
		eBall		= 0,
		ePitcher,
		eMax,
	}
	//-------------------------------------------
	public enum EGPrison
	{
		eDogNormal	= 0,
		eDogSpecial,
		eDogHouse,
		eMax,
	}
	/// <summary>
	/// The prison names are shortened forms: eDogNormal = 0 maps to "DogNl" and eDogSpecial = 1
	/// maps to "DogSp".
	/// </summary>
	public static string[]	PRISON_OBJ_NAME	= { "DogNl", "DogSp", "DogHouse" };
	//-------------------------------------------
	public enum EGMetroEx
	{
		eGrenade	= 0,
		eMax,
	}
	public static string[]	METROEX_OBJ_NAME	= { "Grenade" };
}
