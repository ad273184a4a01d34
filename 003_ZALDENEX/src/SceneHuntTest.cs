/*
 * Test scene driven by an OnGUI panel. Its buttons create and delete enemy models from EN, cycle
 * background prefabs from BG, and toggle fog and adjust its mode, density and start and end
 * distances through RenderSettings. Start turns fog off and resets the background index. The count
 * in m_MdlAryList decides both which prefab a new model uses and where it is placed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneHuntTest : SceneBase
{
	/// <summary>
	/// Z spacing between successive rounds of models.
	/// </summary>
	private const float OFS_Z = 1.5f;

	public	GameObject[]	BG;
	public	GameObject[]	EN;

	private	GameObject	m_BG = null;
	private	int			m_BGIdx = 0;

	private	ArrayList	m_MdlAryList = new ArrayList();

	//------------------------------------------------------------------------------
	/*!
	 * @brief	初期化
	 * 
	 * @param	None
	 * 
	 * @return	None
	 */
	//------------------------------------------------------------------------------
	void Start()
	{
		// 背景Index初期化
		m_BGIdx = 0;

		// フォグ：無効
		RenderSettings.fog = false;
	}


	//------------------------------------------------------------------------------
	/*!
	 * @brief	更新
	 * 
	 * @param	None
	 * 
	 * @return	None
	 */
	//------------------------------------------------------------------------------
	void Update()
	{
	}


	//------------------------------------------------------------------------------
	/*
		モデルの生成
	 */
	//------------------------------------------------------------------------------

	void CreateModel()
	{
		// Prefabs are used in turn, and each full round of EN pushes the next models back by
		// OFS_Z. With three prefabs, the fifth model (Count = 4) uses EN[1] and gets z += (4 / 3)
		// × 1.5 = 1.5.
		int		idx = m_MdlAryList.Count % EN.Length;
		GameObject	obj = (GameObject)Instantiate( EN[idx] );
		Vector3	pos = obj.transform.localPosition;

		pos.z += ((m_MdlAryList.Count / EN.Length) * OFS_Z);

		obj.transform.localPosition = pos;

		// リスト追加
		m_MdlAryList.Add( obj );
	}

	void DeleteModel()
	{
		if( m_MdlAryList.Count == 0 )	{ return; }

		int		idx = m_MdlAryList.Count - 1;

		GameObject	obj = (GameObject)m_MdlAryList[ idx ];

		// Removes the most recent model; each instance is a distinct object, so Remove finds
		// exactly that entry.
		m_MdlAryList.Remove( obj );

		Destroy( obj );
	}


	//------------------------------------------------------------------------------
	/*
		背景の切り替え
	 */
	//------------------------------------------------------------------------------

	void SwitchBackground()
	{
		// One press with a background present destroys it and advances the index, wrapping around:
		// with three backgrounds, 2 becomes 0. The next press then creates BG[m_BGIdx], so
		// changing the background takes two presses.
		if( m_BG != null )
		{
			Destroy( m_BG );

			m_BG = null;

			m_BGIdx ++;
			m_BGIdx %= BG.Length;	// 背景の数
		}
		else
		{
			m_BG = (GameObject)Instantiate( BG[ m_BGIdx ] );
		}
	}


	//------------------------------------------------------------------------------
	/*
		フォグ処理
	 */
	//------------------------------------------------------------------------------
	void SwitchFog()
	{
		RenderSettings.fog = !RenderSettings.fog;
	}

	void FogMode()
	{
		// Cycles Linear → ExponentialSquared → Exponential → Linear; other modes are left
		// unchanged.
		switch( RenderSettings.fogMode )
		{
			case UnityEngine.FogMode.Linear:
				RenderSettings.fogMode = UnityEngine.FogMode.ExponentialSquared;
				break;

			case UnityEngine.FogMode.ExponentialSquared:
				RenderSettings.fogMode = UnityEngine.FogMode.Exponential;
				break;

			case UnityEngine.FogMode.Exponential:
				RenderSettings.fogMode = UnityEngine.FogMode.Linear;
				break;
		}
	}

	void AddFogDensity()
	{
		// Density steps by 0.01 and is clamped at 0 below, with no practical upper limit.
		RenderSettings.fogDensity = Mathf.Clamp( RenderSettings.fogDensity + 0.01f, 0, float.MaxValue );
	}
	void DecFogDensity()
	{
		RenderSettings.fogDensity = Mathf.Clamp( RenderSettings.fogDensity - 0.01f, 0, float.MaxValue );
	}


	void AddFogStart()
	{
		// Distances step by 10 and are clamped at 0. Start and end are adjusted independently, so
		// start can exceed end.
		RenderSettings.fogStartDistance = Mathf.Clamp( RenderSettings.fogStartDistance + 10, 0, float.MaxValue );
	}
	void DecFogStart()
	{
		RenderSettings.fogStartDistance = Mathf.Clamp( RenderSettings.fogStartDistance - 10, 0, float.MaxValue );
	}


	void AddFogEnd()
	{
		RenderSettings.fogEndDistance = Mathf.Clamp( RenderSettings.fogEndDistance + 10, 0, float.MaxValue );
	}
	void DecFogEnd()
	{
		RenderSettings.fogEndDistance = Mathf.Clamp( RenderSettings.fogEndDistance - 10, 0, float.MaxValue );
	}



	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	void BtnReturn()
	{
		// Returns to the home scene with the same 0.3, 0.1, 0.3 values the other scenes pass.
		AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
	}


	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	void OnGUI()
	{
		GUILayout.BeginArea( new Rect( 10, 112, 300, 500 ) );


		GUILayout.Label( "----------------------------------------------------------------" );
		GUILayout.Label( "Model : " + m_MdlAryList.Count );
		if( GUILayout.Button( "Create" ) )	{ CreateModel(); }
		if( GUILayout.Button( "Delete" ) )	{ DeleteModel(); }


		GUILayout.Label( "----------------------------------------------------------------" );
		GUILayout.Label( "Background : " + m_BGIdx );
		if( GUILayout.Button( "Switch" ) )	{ SwitchBackground(); }



		GUILayout.Label( "----------------------------------------------------------------" );
		GUILayout.Label( "Fog : " + RenderSettings.fog );
		if( GUILayout.Button( "Switch" ) )	{ SwitchFog(); }
		// Density controls appear only in the exponential modes and distance controls only in
		// Linear, because Unity's fog uses density for the exponential modes and start and end
		// distances for Linear.
		if( RenderSettings.fog == true )
		{
			GUILayout.Label( "Mode : " + RenderSettings.fogMode );
			if( GUILayout.Button( "Mode" ) )		{ FogMode(); }

			switch( RenderSettings.fogMode )
			{
				case UnityEngine.FogMode.Exponential:
				case UnityEngine.FogMode.ExponentialSquared:
					GUILayout.Label( "Density : " + RenderSettings.fogDensity );
					if( GUILayout.Button( "Add Density" ) )	{ AddFogDensity(); }
					if( GUILayout.Button( "Dec Density" ) )	{ DecFogDensity(); }
					break;

				case UnityEngine.FogMode.Linear:
					GUILayout.Label( "Start : " + RenderSettings.fogStartDistance );
					GUILayout.Label( "End   : " + RenderSettings.fogEndDistance );
					if( GUILayout.Button( "Add Start" ) )	{ AddFogStart(); }
					if( GUILayout.Button( "Dec Start" ) )	{ DecFogStart(); }
					if( GUILayout.Button( "Add End" ) )		{ AddFogEnd(); }
					if( GUILayout.Button( "Dec End" ) )		{ DecFogEnd(); }
					break;
			}
		}


		GUILayout.EndArea();
	}
}
