using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HP gauges over the multi hunt's enemies: one gauge a lesser enemy, kept over its effect
/// point on the 2D screen and showing its gauge HP; a gauge goes when its enemy is gone or dead.
/// </summary>
public class UIMHGaugeCtrl : MonoBehaviour
{
	/// <summary>Prefab of the gauges' root and of one gauge (with a UISlider).</summary>
	private const string ROOT_PATH = "MultiHunt/UIMH_Gauge";
	private const string GAUGE_PATH = "MultiHunt/UIMH_EnemyGauge";

	private Camera m_PlayerCamera;
	private Camera m_Camera2D;
	private Dictionary<MHEnemyLesser, UISlider> m_Gauges = new Dictionary<MHEnemyLesser, UISlider>();

	/// <summary>
	/// Opens the gauges' root for enemies seen by playerCamera, drawn by camera2D.
	/// </summary>
	public static UIMHGaugeCtrl Open(Camera playerCamera, Camera camera2D)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(ROOT_PATH)) as GameObject;
		UIMHGaugeCtrl ctrl = obj.GetComponent<UIMHGaugeCtrl>();
		ctrl.m_PlayerCamera = playerCamera;
		ctrl.m_Camera2D = camera2D;
		return ctrl;
	}

	/// <summary>
	/// Gives the enemy a full gauge.
	/// </summary>
	public void InitHPGauge(MHEnemyLesser enemy)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(GAUGE_PATH)) as GameObject;
		ParentChild.MakeParentChild(gameObject, obj);
		UISlider slider = obj.GetComponent<UISlider>();
		slider.sliderValue = 1.0f;
		m_Gauges[enemy] = slider;
	}

	/// <summary>
	/// Called every frame: each gauge follows its enemy and shows its HP; gauges of enemies gone or
	/// dead are removed, those behind the camera hidden.
	/// </summary>
	public void UpdateGaugeCtrl()
	{
		List<MHEnemyLesser> gone = new List<MHEnemyLesser>();
		foreach (KeyValuePair<MHEnemyLesser, UISlider> pair in m_Gauges)
		{
			MHEnemyLesser enemy = pair.Key;
			if (enemy == null || enemy.Status == null || enemy.Status.IsDead)
			{
				gone.Add(enemy);
				continue;
			}
			Transform point = (enemy.EffectTransform != null) ? enemy.EffectTransform : enemy.transform;
			Vector3 screen = m_PlayerCamera.WorldToScreenPoint(point.position);
			bool isVisible = screen.z > 0.0f;
			pair.Value.gameObject.SetActive(isVisible);
			if (!isVisible)
			{
				continue;
			}
			Vector3 pos = m_Camera2D.ScreenToWorldPoint(screen);
			pos.z = pair.Value.transform.position.z;
			pair.Value.transform.position = pos;
			pair.Value.sliderValue = Mathf.Clamp01((float)enemy.Status.HPForGauge / enemy.Status.MaxHP);
		}
		foreach (MHEnemyLesser enemy in gone)
		{
			Destroy(m_Gauges[enemy].gameObject);
			m_Gauges.Remove(enemy);
		}
	}

	public void Dispose()
	{
		m_Gauges.Clear();
		Destroy(gameObject);
	}
}
