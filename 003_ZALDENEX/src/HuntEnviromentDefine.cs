/*
 * Per-area fog and ambient light tables: six parallel arrays of seven entries each, where one
 * index picks the matching row from every array.
 */
using UnityEngine;

/// <summary>
/// HuntEnviromentDefine class.
/// </summary>
public class HuntEnviromentDefine
{
    /// <summary>
    /// The first colour gives alpha 1 explicitly. The others use Unity's three-argument Color
    /// constructor, which also sets alpha to 1.
    /// </summary>
    public static Color[] s_FogColor = 
    {
		// ニューヨーク市街サンプル
		new Color( 0.654902f, 0.6862745f, 0.7294118f, 1 ),
		// カラム用(試験的にゴースト)
		new Color( 0.27058825f, 0.32156864f, 0.4392157f ),
		// シルク用(試験的に昼)
		new Color( 1.0f, 0.9019608f, 0.6313726f ),
		// キッズメトロ(試験的に西洋)
		new Color( 1.0f, 0.9254902f, 0.72156864f ),
        // ゲート隠し表現のため、暗めに
        new Color( 0.27058825f, 0.32156864f, 0.4392157f ),
		new Color( 0.27058825f, 0.32156864f, 0.4392157f ),		//	モンゴルハント
		new Color( 0.27058825f, 0.32156864f, 0.4392157f ),		//	ローマハント
	};

    public static int[] s_FogMode =
    {
		2,
		2,
		1,
		2,
		2,
		2,
		2
	};

    public static float[] s_FogDestiny =
    {
		//fogdestinyはここの桁で見た目に影響出るのでご注意
		 0.0035f,
		0.005f,
		 0.01f,
		 0.0025f,
		 0.005f,
		0.005f,
		 0.005f,
	};

    public static float[] s_FogStart =
    {
		50.0f,
		0.0f,
		0.0f,
		0.0f,
		0.0f,
		0.0f,
		0.0f
	};

    public static float[] s_FogEnd =
    {
		400.0f,
		300.0f,
		150.0f,
		150.0f,
		300.0f,
		300.0f,
		300.0f
	};

    public static Color[] s_FogAmbLight =
    {
		new Color( 0.43137255f, 0.43137255f, 0.43137255f ),
		new Color( 0f, 0f, 0f ),
		new Color( 0.2f, 0.2f, 0.2f ),
		new Color( 0f, 0f, 0f ),
		new Color( 0f, 0f, 0f ),
		new Color( 0f, 0f, 0f ),
		new Color( 0f, 0f, 0f ),
	};
}
