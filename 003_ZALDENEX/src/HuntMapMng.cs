/*
 * Applies per-map fog and ambient light through RenderSettings. Init reads the values from two
 * child transforms of the map, "configFog" and "configColor", whose positions and rotations carry
 * numbers. If either child is missing, it reads them from the HuntEnviromentDefine tables indexed
 * by stage. It then reassigns the map's shaders by name and applies the fog. Init does its work
 * once per component, and Update writes the public fields to RenderSettings every frame, so later
 * edits to them take effect.
 */
using UnityEngine;

/// <summary>
/// マップのFog設定
/// </summary>
public class HuntMapMng : MonoBehaviour
{
	public bool	SWITCH_FOG			= false;	//Fogのスイッチ


	public int	FOG_MODE			= 1;		//Fogの種類 ( １・・・広範囲にかかるFogらしい?	2・・・距離ベースらしい? )
	public float	FOG_DENSITY			= 0.04f;	//Fogの密度	( ０〜１ )
	public float	FOG_START			= 0f;		//fogStartDistance()
	public float	FOG_END				= 15f;
	public Color	FOG_COLOR			= new Color( 0.1f, 0.1f, 0.1f, 0f );		//Fogの色
	public Color	FOG_AMB_LIGHT		= new Color( 0f, 0f, 0f );				//環境光が当たっている地点の色?( R,G,B : 0〜255 )



    /// <summary>
    /// Index into the HuntEnviromentDefine tables; overwritten only when the map lacks the config
    /// children.
    /// </summary>
    private int m_Stage = 7;

    
    // Unity5対応(シェーダーの割り当てが情報引き継がれないようだ)
    // ※あらかじめ関連付けないと、読み込み時にLoadで取得してこれなくなる
    public static void SetShaderForUnity5( GameObject mapObj )
    {
        // Each shared material's shader is looked up again by name through Shader.Find and
        // reassigned.
        MeshRenderer[]	meshRenderer = mapObj.GetComponentsInChildren<MeshRenderer>();
        foreach( MeshRenderer mr in meshRenderer ) {
            for( int i = 0; i < mr.sharedMaterials.Length; i++ ) {
                mr.sharedMaterials[i].shader = Shader.Find( mr.sharedMaterials[i].shader.name );
            }
        }
    }


	//---------------------------------------------------------------------------------------
	// Public(Static)

	//Fogの設定
	private bool m_Init = false;
    public void Init( int stage, GameObject map )
    {
		// After a completed Init, later calls are ignored even with a different stage or map.
		if( m_Init ){ return; }

        //マップ作成側で設定したコンフィグ情報を取得
        Transform	fogObj		= map.transform.FindChild("configFog");
        Transform	colorObj	= map.transform.FindChild("configColor");

        // Both children must exist; otherwise the stage tables are used.
        if( fogObj != null && colorObj != null )
        {
            Vector3		fColor		= colorObj.gameObject.transform.localPosition;	//fog&環境光の色
            Vector3		fAmbColor	= colorObj.gameObject.transform.localEulerAngles;

			this.SWITCH_FOG		= true;
			// Mode is the truncated x of the fog child's local position, and density is its y.
			this.FOG_MODE		= (int)fogObj.gameObject.transform.localPosition.x;
			this.FOG_DENSITY	= fogObj.gameObject.transform.localPosition.y;
			// Start and end are read from the quaternion components of localRotation, not from
			// euler angles.
			this.FOG_START		= fogObj.gameObject.transform.localRotation.x;
			this.FOG_END		= fogObj.gameObject.transform.localRotation.y;
            // Colors are stored as 0–255 in the color child's position (fog) and euler angles
            // (ambient), then divided by 255: 25.5 becomes 0.1. Alpha is 1.
            this.FOG_COLOR      = new Color( fColor.x / 255f,    fColor.y / 255f,    fColor.z / 255f );
            this.FOG_AMB_LIGHT  = new Color( fAmbColor.x / 255f, fAmbColor.y / 255f, fAmbColor.z / 255f );
        }
        else
        {
            m_Stage = stage; //引数にもらうのでM_Stageである必要はないが...
            // For stages above 7, Init returns before shaders or fog are touched and before m_Init
            // is set, so a later Init can still run.
            if (m_Stage > 7)
		    {
			    return;
		    }

			//雰囲気定義エクセルから設定
			this.SWITCH_FOG		= true;
			this.FOG_MODE		= HuntEnviromentDefine.s_FogMode[m_Stage];
			this.FOG_DENSITY	= HuntEnviromentDefine.s_FogDestiny[m_Stage];
			this.FOG_START		= HuntEnviromentDefine.s_FogStart[m_Stage];
			this.FOG_END		= HuntEnviromentDefine.s_FogEnd[m_Stage];
			this.FOG_COLOR		= HuntEnviromentDefine.s_FogColor[m_Stage];
			this.FOG_AMB_LIGHT	= HuntEnviromentDefine.s_FogAmbLight[m_Stage];
        }

        // Unity5対応
        SetShaderForUnity5( map );

		//Fogの設定
		this.SetFog();

		// Set only after a full setup, which makes later calls return at the top.
		m_Init = true;
    }


	//---------------------------------------------------------------------------------------
	// Private
	void Start()
	{
	}
	
	void Update()
	{
		// Rewrites the fields every frame, so any other change to RenderSettings fog is overridden
		// while this component is active.
		this.SetFog();
	}


	/// <summary>
	/// Fog設定
	/// </summary>
	private void SetFog()
	{
		// When off, only fog is disabled; ambient light keeps its last value.
		if( this.SWITCH_FOG )
		{
			RenderSettings.fog				= true;									//On・Off
			// Unity's FogMode values are 1 Linear, which uses start and end, and 2 Exponential and
			// 3 ExponentialSquared, which use density.
			RenderSettings.fogMode			= (FogMode)this.FOG_MODE;				//効果のかかる範囲(距離的に)
			RenderSettings.fogDensity		= this.FOG_DENSITY;						//密度
			RenderSettings.fogStartDistance	= this.FOG_START;
			RenderSettings.fogEndDistance	= this.FOG_END;
			RenderSettings.fogColor			= this.FOG_COLOR;
			RenderSettings.ambientLight		= this.FOG_AMB_LIGHT;
		}
		else{ RenderSettings.fog = false; }
	}


    private void DumpLog()
    {
        string logStr = "[" + this.GetType().ToString() + "]\n";

        logStr += "SWITCH_FOG : " + SWITCH_FOG.ToString() + "\n";
        logStr += "FOG_MODE : " + FOG_MODE.ToString() + "\n";
        logStr += "FOG_DENSITY : " + FOG_DENSITY.ToString() + "\n";
        logStr += "FOG_START : " + FOG_START.ToString() + "\n";
        logStr += "FOG_END : " + FOG_END.ToString() + "\n";
        logStr += "FOG_COLOR : " + FOG_COLOR.ToString() + "\n";
        logStr += "FOG_AMB_LIGHT : " + FOG_AMB_LIGHT.ToString() + "\n";

        logStr += "---\n";

        logStr += "fog : " + RenderSettings.fog.ToString() + "\n";
        logStr += "fogMode : " + RenderSettings.fogMode.ToString() + "\n";
        logStr += "fogDensity : " + RenderSettings.fogDensity.ToString() + "\n";
        logStr += "fogStartDistance : " + RenderSettings.fogStartDistance.ToString() + "\n";
        logStr += "fogEndDistance : " + RenderSettings.fogEndDistance.ToString() + "\n";
        logStr += "fogColor : " + RenderSettings.fogColor.ToString() + "\n";
        logStr += "ambientLight : " + RenderSettings.ambientLight.ToString();
    }
}
