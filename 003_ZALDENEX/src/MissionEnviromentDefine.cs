using UnityEngine;

/// <summary>
/// Every array is indexed by (int)EArea, so all of them must keep the same order and length as
/// EArea up to eJail.
/// </summary>
public class MissionEnviromentDefine
{
	public static Color[] s_FogColor =
	{ 
		new Color( 0f, 0f, 0f, 1f ),				// 廃墟
		new Color( 5f/255f, 5f/255f, 5f/255f, 1f ),	// 地下シェルター
		new Color( 0f, 0f, 0f, 1f ),				// 病院
		new Color( 10f/255f, 5f/255f, 15f/255f, 1f ),				// 路地
		new Color( 0f, 0f, 0f, 1f ),				// ホテル
		new Color( 106f/255f, 118f/255f, 124f/255f, 1f ),	// 公園
		new Color( 0f, 0f, 0f, 1f ),				// 高層ビル
		new Color( 0f, 0f, 0f, 1f ),				// 刑務所
	};
	public static float[] s_FogStart =
	{
		8f,		// 廃墟
		10f,		// 地下シェルター
		8f,		// 病院
		10f,		// 路地
		8f,		// ホテル
		8f,		// 公園
		10f,		// 高層ビル
		10f,		// 刑務所
	};
	/// <summary>
	/// The fog end also becomes the camera far clip plane, so anything beyond it is not drawn.
	/// </summary>
	public static float[] s_FogEnd =
	{
		10.5f,	// 廃墟
		13.5f,	// 地下シェルター
		10.5f,	// 病院
		13f,		// 路地
		10.5f,	// ホテル
		15f,		// 公園
		13f,		// 高層ビル
		13f,		// 刑務所
	};
	public static Color[] s_FogAmbLight =
	{ 
		new Color( 152f/255f, 169f/255f, 255f/255f, 1f ),	// 廃墟
		new Color( 195f/255f, 225f/255f, 255f/255f, 1f ),	// 地下シェルター
		new Color( 197f/255f, 220f/255f, 232f/255f, 1f ),	// 病院
		new Color( 90f/255f, 60f/255f, 65f/255f, 1f ),	// 路地
		new Color( 255f/255f, 209f/255f, 109f/255f, 1f ),	// ホテル
		new Color( 178f/255f, 210f/255f, 227f/255f, 1f ),	// 公園
		new Color( 177f/255f, 211f/255f, 229f/255f, 1f ),	// 高層ビル
		new Color( 82f/255f, 108f/255f, 133f/255f, 1f ),	// 刑務所
	};

	
	public static float[] s_LightRange =
	{
		15f,		// 廃墟
		15f,		// 地下シェルター
		15f,		// 病院
		15f,		// 路地
		15f,		// ホテル
		15f,		// 公園
		15f,		// 高層ビル
		13f,		// 刑務所
	};
	
	public static Color[] s_LightColor =
	{ 
		new Color( 1f, 1f, 1f, 1f ),	// 廃墟
		new Color( 1f, 1f, 1f, 1f ),	// 地下シェルター
		new Color( 184f/255f, 184f/255f, 184f/255f, 1f ),	// 病院
		new Color( 1f, 1f, 1f, 1f ),		// 路地
		new Color( 1f, 1f, 1f, 1f ),	// ホテル
		new Color( 1f, 1f, 1f, 1f ),	// 公園
		new Color( 1f, 1f, 1f, 1f ),	// 高層ビル
		new Color( 238f/255f, 232f/255f, 200f/255f, 1f ),		// 刑務所
	};
	
	
	public static float[] s_LightIntensity =
	{
		4f,		// 廃墟
		5f,		// 地下シェルター
		4f,		// 病院
		5f,		// 路地
		4f,		// ホテル
		4f,		// 公園
		4f,		// 高層ビル
		3f,		// 刑務所
	};
}
