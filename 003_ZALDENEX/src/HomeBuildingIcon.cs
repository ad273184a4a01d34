/*
 * Drives one building button on the home map. Init finds child sprites, a label and a collider by
 * path, and attaches a click handler. UpdateState then shows or hides those parts according to the
 * building's quest state. Each frame while the state is active, the light sprite's alpha pulses,
 * and a click calls into the scene to start the building's mission. Init must run before the first
 * Update, because every frame reads the building info and sprites it stores.
 */
using UnityEngine;

public class HomeBuildingIcon : MonoBehaviour
{
	private const float BTN_HOVER_SCALE = 1.2f;

	private const float BTN_PRESS_SCALE = 1.2f;

	private const float NO_ACTIVE_COLOR = 0.5f;

	private const float BLINK_ANIM_SPD = 2f;

	private SceneHome m_SceneHome;

	private QuestBuildingInfo m_BuildingInfo;

	private UISlicedSprite m_Background;

	private UISprite m_Light;

	private BoxCollider m_Collider;

	private UISprite m_Icon;

	private UILabel m_Time;

	private UISprite m_KeepOut;

	/// <summary>
	/// Set only by UpdateState. It is true only when the last call found the state eActive, and the
	/// icon manager reads it to find the active building.
	/// </summary>
	private bool m_Active;

	public void Init(SceneHome sceneHome, GameObject parent, QuestBuildingInfo buildingInfo, Vector2 pos)
	{
		m_SceneHome = sceneHome;
		m_BuildingInfo = buildingInfo;
		// The object is parented under the map panel at the given position before its children are
		// looked up. Every child path below must exist in the prefab, or reading gameObject from a
		// null transform throws.
		ParentChild.MakeParentChild(parent, base.gameObject, pos);
		GameObject gameObject = base.transform.FindChild("Button").gameObject;
		m_Background = base.transform.FindChild("Button/Background").gameObject.GetComponent<UISlicedSprite>();
		m_Light = base.transform.FindChild("Button/light").gameObject.GetComponent<UISprite>();
		m_Collider = gameObject.GetComponent<BoxCollider>();
		m_Icon = base.transform.FindChild("icon_mission").gameObject.GetComponent<UISprite>();
		m_Time = base.transform.FindChild("Time").gameObject.GetComponent<UILabel>();
		m_KeepOut = base.transform.FindChild("m_keepout").gameObject.GetComponent<UISprite>();
		// UIButtonMessage sends the named message to the target on click, so a click on Button
		// reaches the private Btn method below.
		UIButtonMessage uIButtonMessage = gameObject.AddComponent<UIButtonMessage>();
		uIButtonMessage.target = base.gameObject;
		uIButtonMessage.functionName = "Btn";
		UpdateState();
	}

	public void UpdateState()
	{
		// Cleared first, so any state other than eActive, including values the switch does not
		// list, leaves the icon reported as inactive.
		m_Active = false;
		switch (m_BuildingInfo.State)
		{
		case QuestDefine.EBuildingState.eNoApp:
			NoApp();
			break;
		case QuestDefine.EBuildingState.eNoActive:
			NoActive();
			break;
		case QuestDefine.EBuildingState.eActive:
			Active();
			m_Active = true;
			break;
		}
	}

	public bool IsActive()
	{
		return m_Active;
	}

	private void Start()
	{
	}

	private void Update()
	{
		UpdateIcon();
		UpdateTime();
	}

	private void UpdateIcon()
	{
		if (m_BuildingInfo.State == QuestDefine.EBuildingState.eActive)
		{
			Color color = m_Light.color;
			// The absolute sine of twice the time gives an alpha from 0 to 1 that repeats every
			// half pi seconds, about 1.57 s. For example, at t = 0.785 s the alpha is sin(1.57),
			// which is 1.
			color.a = Mathf.Abs(Mathf.Sin(Time.time * 2f));
			m_Light.color = color;
		}
	}

	private void UpdateTime()
	{
		switch (m_BuildingInfo.State)
		{
		default:
			m_Time.text = string.Empty;
			break;
		case QuestDefine.EBuildingState.eActive:
			m_Time.text = string.Empty;
			break;
		}
	}

	private void NoApp()
	{
		m_Background.enabled = false;
		m_Light.enabled = false;
		m_Collider.enabled = false;
		m_Icon.enabled = false;
		m_Time.enabled = false;
		m_KeepOut.enabled = false;
	}

	private void NoActive()
	{
		m_Background.enabled = true;
		// Half of white gives grey (0.5, 0.5, 0.5), and the alpha is then set to 0, so the
		// background is enabled but drawn fully transparent.
		Color color = Color.white * 0.5f;
		color.a = 0f;
		m_Background.color = color;
		m_Light.enabled = false;
		m_Collider.enabled = false;
		m_Icon.enabled = false;
		m_Time.enabled = false;
		m_KeepOut.enabled = true;
		m_KeepOut.enabled = false;
	}

	private void Active()
	{
		m_Background.enabled = true;
		m_Background.color = Color.white;
		m_Light.enabled = true;
		// Only this state enables the collider, so only an active building can be clicked.
		m_Collider.enabled = true;
		m_Icon.enabled = true;
		m_Time.enabled = true;
		m_KeepOut.enabled = false;
	}

	private void Btn()
	{
		// Passes the building's info to the scene, which starts its quest and changes scene if
		// that succeeds.
		m_SceneHome.StartMission(m_BuildingInfo);
	}
}
