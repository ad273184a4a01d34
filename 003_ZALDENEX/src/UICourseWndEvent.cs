/*
 * Event-hunt course window. Init pushes the cursor unless opened is true, wires the buttons, shows
 * the player's event ticket count and sets up the popup animation. Once the atlas is set, it picks
 * the movie or ticket layout. While the active stage has a movie, the course button calls
 * onMovieView. After a successful view request it switches to onEventHunt, which raises DidEvent.
 * Button messages stay off until the popup finishes opening.
 */
using System;
using UnityEngine;

public class UICourseWndEvent : UICourseWndBase
{
	[SerializeField]
	private UILabel m_Text_EventCourse_Setumei;

	[SerializeField]
	private UILabel m_Text_EventMovie_Setumei;

	[SerializeField]
	private GameObject m_EventTicket;

	[SerializeField]
	private GameObject m_ViewMovie;

	private int m_huntTemplateID;

	public event Action DidEvent;

	public void Init(int huntTemplateID, UIAtlas atlas, bool opened = false)
	{
		if (!opened)
		{
			PSP2KeyInput.PushCurrentCursor();
		}
		m_huntTemplateID = huntTemplateID;
		InitInternalButton(true);
		InitInternalSprite();
		InitInternalLabel(false);
		InitInternalPSP2Cursor();
		BtnInit();
		SetTicket();
		SetPopupAnim();
		SetAtlas(atlas, delegate
		{
			SetMovieOrStart();
			Dialog_DispAction component = base.gameObject.GetComponent<Dialog_DispAction>();
			component.Open();
		});
	}

	private void Destroy()
	{
		DidEvent = null;
		base.Destroy();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void BtnInit()
	{
		Buttons["Button_Close"].target = base.gameObject;
		Buttons["Button_Close"].functionName = "onClose";
		Buttons["Button_ZombieKakunin"].target = base.gameObject;
		Buttons["Button_ZombieKakunin"].functionName = "onRare";
		Buttons["Button_EventCourse"].target = base.gameObject;
		// isSetMovie decides the first handler: a stage with a movie sends the player to the movie
		// before the hunt can start.
		if (GameMng.Inst.HuntInfo.GetActiveEventHuntStageInfo().isSetMovie)
		{
			Buttons["Button_EventCourse"].functionName = "onMovieView";
		}
		else
		{
			Buttons["Button_EventCourse"].functionName = "onEventHunt";
		}
		// Button components are enabled here, but their messages stay off until DidOpenedWindow
		// runs at the end of the open animation.
		SetBtn(true);
		foreach (UIButtonMessage value2 in Buttons.Values)
		{
			value2.SetEnable(false);
		}
	}

	private void SetBtn(bool isEnable)
	{
		UIButton[] componentsInChildren = base.transform.GetComponentsInChildren<UIButton>();
		UIButton[] array = componentsInChildren;
		foreach (UIButton uIButton in array)
		{
			uIButton.isEnabled = isEnable;
		}
	}

	private void SetTicket()
	{
		ZALDENEX.Net.Tm_hunt_ticket_list tmHuntTicketList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntTicketList(m_huntTemplateID, 5);
		// When this hunt has no matching ticket entry, the count label is hidden rather than
		// showing zero.
		if (tmHuntTicketList == null)
		{
			Labels["Label_EV"].enabled = false;
			return;
		}
		int cnt = GameMng.Inst.PlayerInfo.Value.Item.GetCnt(tmHuntTicketList.ticket_template_id);
		Labels["Label_EV"].text = Localization.Localize("ACCESS_FRIEND_002", cnt);
	}

	private void SetMovieOrStart()
	{
		// Text keys end in the hunt id as eight lowercase hex digits; an id of 255 gives
		// "HUNT_SELECT_MOVIE_000000ff".
		m_Text_EventCourse_Setumei.text = Localization.Localize("HUNT_SELECT_TICKET_ONLY_" + m_huntTemplateID.ToString("x8"));
		m_Text_EventMovie_Setumei.text = Localization.Localize("HUNT_SELECT_MOVIE_" + m_huntTemplateID.ToString("x8"));
		if (GameMng.Inst.HuntInfo.GetActiveEventHuntStageInfo().isSetMovie)
		{
			m_Text_EventCourse_Setumei.gameObject.SetActive(false);
			m_EventTicket.SetActive(false);
			m_Text_EventMovie_Setumei.gameObject.SetActive(true);
			m_ViewMovie.SetActive(true);
		}
		else
		{
			m_Text_EventCourse_Setumei.gameObject.SetActive(true);
			m_EventTicket.SetActive(true);
			m_Text_EventMovie_Setumei.gameObject.SetActive(false);
			m_ViewMovie.SetActive(false);
		}
	}

	private void SetPopupAnim()
	{
		Dialog_DispAction component = base.gameObject.GetComponent<Dialog_DispAction>();
		component.Init(base.transform.FindChild("Anchor/Panel/Popup_CourseSelect").gameObject);
		component.DidOpen = DidOpenedWindow;
		// Destroy clears DidEvent and destroys the object only after the close sequence finishes.
		component.DidClose = delegate
		{
			Destroy();
		};
		component.Open();
	}

	private void onEventHunt()
	{
		if (this.DidEvent != null)
		{
			this.DidEvent();
		}
	}

	private void onMovieView()
	{
		// If the event hunt is no longer valid, the window closes without sending a request.
		if (!GameMng.Inst.HuntInfo.IsValidEventHunt)
		{
			onClose();
			return;
		}
		ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestViewMovie(m_huntTemplateID, delegate(bool success)
		{
			// On failure nothing changes and the button stays on onMovieView, so the player can
			// press it again. On success, a null MovieURL skips opening the URL but the layout is
			// still refreshed. SetMovieOrStart rereads isSetMovie, so the layout follows whatever
			// the stage info holds after the request, while the button is switched to onEventHunt
			// regardless.
			if (success)
			{
				string movieURL = GameMng.Inst.HuntInfo.MovieURL;
				if (movieURL != null)
				{
					Application.OpenURL(movieURL);
				}
				SetMovieOrStart();
				Buttons["Button_EventCourse"].functionName = "onEventHunt";
			}
		});
	}

	private void DidOpenedWindow()
	{
		foreach (UIButtonMessage value in Buttons.Values)
		{
			value.SetEnable(true);
		}
	}
}
