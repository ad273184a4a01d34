using System;
using UnityEngine;

/// <summary>
/// The operation list of the multi hunt's prepare scene: one button an operation (the chosen one
/// marked), and the buttons to open a room for it or to join one (at random or by search).
/// </summary>
public class UIMHSelectOperation : MonoBehaviour
{
	private const string LIST_PREFAB_PATH = "MultiHunt/Prepare/Parts/List_operation";

	[SerializeField]
	private UIGrid m_UIGridOperation = null;
	[SerializeField]
	private UIDraggablePanel m_UIDraggablePanelOperation = null;
	[SerializeField]
	private TweenAlpha m_FadeAlpha = null;
	[SerializeField]
	private UIPanel m_FadePanel = null;
	[SerializeField]
	private UIAnchor m_Anchor = null;

	private SceneMultiHuntPrepare m_ScenePrepare;
	private SceneMultiHuntPreareModel m_Model;
	private MultiHuntOperationListBtn[] m_ListOperation = new MultiHuntOperationListBtn[0];
	private MultiHuntDialogRecruitment m_DialogRecruitment;
	private bool m_InitEnd;
	private Action m_OnDidFadeEnd;

	public void Init(SceneMultiHuntPrepare scenePrepare, SceneMultiHuntPreareModel model)
	{
		m_ScenePrepare = scenePrepare;
		m_Model = model;
		gameObject.SetActive(true);
		CreateButton();
		m_ScenePrepare.changeTapLockFlag(false);
		m_InitEnd = true;
	}

	/// <summary>
	/// (Re)builds the operation buttons from the model's operations, the chosen one marked.
	/// </summary>
	public void CreateButton()
	{
		foreach (MultiHuntOperationListBtn button in m_ListOperation)
		{
			button.gameObject.SetActive(false);
			Destroy(button.gameObject);
		}
		GameObject prefab = MCSceneAssets.Load(LIST_PREFAB_PATH) as GameObject;
		MultiPlayOperationInfo[] infos = m_Model.OperationInfoArray;
		m_ListOperation = new MultiHuntOperationListBtn[infos.Length];
		for (int i = 0; i < infos.Length; i++)
		{
			GameObject obj = (GameObject)Instantiate(prefab);
			m_ListOperation[i] = obj.GetComponent<MultiHuntOperationListBtn>();
			m_ListOperation[i].Init(i, m_UIGridOperation.gameObject, infos[i], OnClickOperation);
		}
		UpdateSelectedMarker();
		m_UIDraggablePanelOperation.ResetPosition();
		m_UIGridOperation.Reposition();
	}

	/// <summary>
	/// Called every frame while the list shows.
	/// </summary>
	public void SelectOperationUpdate()
	{
		if (!m_InitEnd)
		{
			return;
		}
		if (m_Anchor.uiCamera == null)
		{
			m_Anchor.uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		foreach (MultiHuntOperationListBtn button in m_ListOperation)
		{
			button.MultiHuntOperationListBtnUpdate(m_FadePanel.alpha);
		}
	}

	public void AllFadeOut(Action onDidFade)
	{
		PlayFade(1.0f, 0.0f, onDidFade);
	}

	public void AllFadeIn(Action onDidFade)
	{
		PlayFade(0.0f, 1.0f, onDidFade);
	}

	private void PlayFade(float from, float to, Action onDidFade)
	{
		m_OnDidFadeEnd = onDidFade;
		m_FadeAlpha.from = from;
		m_FadeAlpha.to = to;
		m_FadeAlpha.enabled = true;
		m_FadeAlpha.Reset();
		m_FadeAlpha.Play(true);
	}

	private void OnClickOperation(int index)
	{
		if (m_ScenePrepare.isTapLocked)
		{
			return;
		}
		m_ScenePrepare.SelectOperation(m_Model.OperationInfoArray[index]);
		UpdateSelectedMarker();
	}

	private void UpdateSelectedMarker()
	{
		MultiPlayOperationInfo selected = m_Model.SelectedOperationInfo;
		MultiPlayOperationInfo[] infos = m_Model.OperationInfoArray;
		for (int i = 0; i < m_ListOperation.Length; i++)
		{
			m_ListOperation[i].SelectedMarkerChangeDisp(selected != null && infos[i].TemplateID == selected.TemplateID);
		}
	}

	/// <summary>
	/// Open a room: the recruitment dialog asks its conditions.
	/// </summary>
	private void onButtonCreateRoom()
	{
		if (m_ScenePrepare.isTapLocked || m_DialogRecruitment != null)
		{
			return;
		}
		m_DialogRecruitment = MultiHuntDialogRecruitment.Open(m_ScenePrepare, m_ScenePrepare.CreateRoom, () => { m_DialogRecruitment = null; }, true);
	}

	/// <summary>
	/// Join a room: at random, or by the room list.
	/// </summary>
	private void onButtonJoin()
	{
		if (m_ScenePrepare.isTapLocked)
		{
			return;
		}
		MultiHuntDialogJoin.Open(m_ScenePrepare.joinRandomRoom, m_ScenePrepare.changeModeRoomSelect);
	}

	void OnDestroy()
	{
		m_OnDidFadeEnd = null;
	}

	void OnEndFadeTween()
	{
		if (m_OnDidFadeEnd != null)
		{
			m_OnDidFadeEnd();
			m_OnDidFadeEnd = null;
		}
	}
}
