using UnityEngine;
using System;

/// <summary>
/// Screen-wide graphics state on the app root: the fade, the camera that screen effects follow,
/// the fog settings and the counter of card textures still loading.
/// </summary>
public class GraphicsMng : MonoBehaviour
{
	/// <summary>
	/// The camera screen effects apply to; cleared on every scene switch.
	/// </summary>
	public class CameraEffectCtrl
	{
		public GameObject TargetCamera { get; set; }
	}

	/// <summary>
	/// Fog and ambient light of the 3D scenes, set in a chain.
	/// </summary>
	public class FogCtrl
	{
		public FogCtrl Density(float density)
		{
			RenderSettings.fog = true;
			RenderSettings.fogDensity = density;
			return this;
		}

		public FogCtrl Distance(float start, float end)
		{
			RenderSettings.fogStartDistance = start;
			RenderSettings.fogEndDistance = end;
			return this;
		}

		public FogCtrl Color(Color color)
		{
			RenderSettings.fogColor = color;
			return this;
		}

		public FogCtrl AmbientLight(Color color)
		{
			RenderSettings.ambientLight = color;
			return this;
		}
	}

	public static GraphicsMng Inst { get { return AppMng.Inst.GraphicsMng; } }

	public FadeCtrl Fade { get; private set; }
	public CameraEffectCtrl CameraEffect { get; private set; }
	public FogCtrl Fog { get; private set; }

	int m_CardTexCountMax = 0;
	int m_CardTexLoaded = 0;

	public void Init()
	{
		Fade = gameObject.AddComponent<FadeCtrl>();
		CameraEffect = new CameraEffectCtrl();
		Fog = new FogCtrl();
	}

	public void Dispose()
	{
		if (Fade != null)
		{
			Destroy(Fade);
			Fade = null;
		}
		CameraEffect = null;
		Fog = null;
	}

	/// <summary>
	/// Starts a new count of card textures to wait for.
	/// </summary>
	public void ClearCardTexLoader()
	{
		m_CardTexCountMax = 0;
		m_CardTexLoaded = 0;
	}

	public void SetCountMax(int count)
	{
		m_CardTexCountMax = count;
	}

	public void AddCountMax(int count)
	{
		m_CardTexCountMax += count;
	}

	public void IncrementLoadedCounter()
	{
		m_CardTexLoaded++;
	}

	public void ClearIncrementLoadedCounter()
	{
		m_CardTexLoaded = 0;
	}

	/// <summary>
	/// True once every counted card texture has loaded.
	/// </summary>
	public bool isEndedCardTexLoad()
	{
		return m_CardTexLoaded >= m_CardTexCountMax;
	}
}
