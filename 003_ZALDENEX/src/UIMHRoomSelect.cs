using System;
using UnityEngine;

/// <summary>
/// The room list of the multi hunt's prepare scene: the rooms the last search found (the chosen
/// one marked), joining the chosen room (asking its password when it has one), searching again
/// and the search dialog.
/// </summary>
public class UIMHRoomSelect : MonoBehaviour
{
	private const string LIST_PREFAB_PATH = "MultiHunt/Prepare/Parts/List_room";

	[SerializeField]
	private UIGrid m_UIGridRoom = null;
	[SerializeField]
	private UIDraggablePanel m_UIDraggablePanelRoom = null;
	[SerializeField]
	private TweenAlpha m_FadeAlpha = null;
	[SerializeField]
	private UIPanel m_FadePanel = null;
	[SerializeField]
	private UIAnchor m_Anchor = null;

	private SceneMultiHuntPrepare m_ScenePrepare;
	private SceneMultiHuntPreareModel m_Model;
	private MultiHuntListRoom[] m_ListRoom = new MultiHuntListRoom[0];
	private MultiPlaySearchRoomInfo m_SelectedRoom;
	private bool m_InitEnd;
	private Action m_OnDidFadeEnd;

	/// <summary>
	/// Lists the rooms of the last search; none is chosen.
	/// </summary>
	public void Init(SceneMultiHuntPrepare scenePrepare, SceneMultiHuntPreareModel model)
	{
		m_ScenePrepare = scenePrepare;
		m_Model = model;
		m_SelectedRoom = null;
		gameObject.SetActive(true);

		foreach (MultiHuntListRoom room in m_ListRoom)
		{
			room.gameObject.SetActive(false);
			Destroy(room.gameObject);
		}
		GameObject prefab = MCSceneAssets.Load(LIST_PREFAB_PATH) as GameObject;
		MultiPlaySearchRoomInfo[] rooms = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList;
		m_ListRoom = new MultiHuntListRoom[rooms.Length];
		for (int i = 0; i < rooms.Length; i++)
		{
			GameObject obj = (GameObject)Instantiate(prefab);
			m_ListRoom[i] = obj.GetComponent<MultiHuntListRoom>();
			m_ListRoom[i].Init(i, m_UIGridRoom.gameObject, rooms[i], OnClickRoom);
		}
		m_UIDraggablePanelRoom.ResetPosition();
		m_UIGridRoom.Reposition();
		m_ScenePrepare.changeTapLockFlag(false);
		m_InitEnd = true;
	}

	/// <summary>
	/// Called every frame while the list shows.
	/// </summary>
	public void RoomSelectUpdate()
	{
		if (!m_InitEnd)
		{
			return;
		}
		if (m_Anchor.uiCamera == null)
		{
			m_Anchor.uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		foreach (MultiHuntListRoom room in m_ListRoom)
		{
			room.MultiHuntListRoomUpdate(m_FadePanel.alpha);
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

	/// <summary>
	/// Joins the chosen room; a room with a password asks it first.
	/// </summary>
	public void onButtonJoin()
	{
		if (m_ScenePrepare.isTapLocked || m_SelectedRoom == null)
		{
			return;
		}
		if (!m_SelectedRoom.NeedPassword)
		{
			GameMng.Inst.MultiPlayInfo.RoomInfo.SetPassword(string.Empty, false);
			m_ScenePrepare.changeModeMatchingRoom(string.Empty);
			return;
		}
		MultiHuntDialogPassword.Open((bool isInput) =>
		{
			if (isInput)
			{
				m_ScenePrepare.changeModeMatchingRoom(GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPassword);
			}
		});
	}

	/// <summary>
	/// Searches again with the last conditions (the list is renewed).
	/// </summary>
	public void onButtonSearch()
	{
		m_ScenePrepare.SearchRoom(m_Model.SearchState);
	}

	/// <summary>
	/// Opens the search dialog on the last conditions and tab; its search renews the list.
	/// </summary>
	private void onButtonSearchWindow()
	{
		if (m_ScenePrepare.isTapLocked)
		{
			return;
		}
		SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState last = m_Model.SearchState;
		MultiHuntDialogSearch dialog = null;
		dialog = MultiHuntDialogSearch.Open(m_Model.OperationInfoArray, (last != null) ? last.PlayerName : null, () =>
		{
			m_Model.TabSetReaderSearch = !m_Model.TabSetReaderSearch;
			dialog.changeTab(m_Model.TabSetReaderSearch);
		}, (SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState state) =>
		{
			state.TabSetReaderSearch = m_Model.TabSetReaderSearch;
			m_ScenePrepare.SearchRoom(state);
		});
		if (last != null)
		{
			dialog.setSearchState(last);
		}
		dialog.changeTab(m_Model.TabSetReaderSearch);
	}

	private void OnClickRoom(int index)
	{
		if (m_ScenePrepare.isTapLocked)
		{
			return;
		}
		m_SelectedRoom = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList[index];
		m_ScenePrepare.SelectRoom(m_SelectedRoom);
		for (int i = 0; i < m_ListRoom.Length; i++)
		{
			m_ListRoom[i].SelectedMarkerChangeDisp(i == index);
		}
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
