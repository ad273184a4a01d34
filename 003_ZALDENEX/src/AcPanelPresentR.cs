/*
 * Builds one row of the present list from a PresentInfo and keeps its expiry text current. Init
 * fills the labels, the new mark and, for presents sent by a player, the sender's avatar. Update
 * then calls SetTimeLimit every frame, which swaps the new mark for the remaining-time label once
 * GetTimeLimitString returns text. Owners hook DidEnter, and pass a callback to Suicide that
 * OnDestroy runs once.
 */
using System;
using UnityEngine;

public class AcPanelPresentR : MCView
{
	public Action DidEnter;

	public Action DidDestroy;

	private PresentInfo m_Info;

	public PresentInfo Info
	{
		get
		{
			return m_Info;
		}
	}

	public void Init(PresentInfo info)
	{
		InitInternalLabel();
		InitInternalSprite();
		m_Info = info;
		if (m_Info != null)
		{
			// Subtracting from ulong.MaxValue turns a later RegisterDate into a smaller number;
			// dates 100 and 200 give MaxValue-100 and MaxValue-200.
			base.gameObject.name = "reg_" + (ulong.MaxValue - m_Info.RegisterDate);
			if (m_Info.IsFromPlayer())
			{
				Labels["Label_Name"].text = m_Info.PlayerName;
			}
			else
			{
				Labels["Label_Name"].text = string.Empty;
			}
			Labels["Label_subject"].text = m_Info.presentTitle;
			// The new mark shows only when no time limit is shown and the present is unchecked;
			// the SetTimeLimit call also fills the limit label as a side effect.
			Sprites["Mark_New"].gameObject.SetActive(!SetTimeLimit() && !m_Info.isChecked);
			if (!m_Info.IsFromPlayer())
			{
				Sprites["Face_BG"].gameObject.SetActive(false);
				return;
			}
			CharaIconLoadApply charaIconLoadApply = Sprites["Chara_Face"].gameObject.AddComponent<CharaIconLoadApply>();
			AvatarInfo infoByID = AvatarInfo.GetInfoByID(m_Info.IconId);
			charaIconLoadApply.CHARA_NO = infoByID.No;
			charaIconLoadApply.MY_CHARA = false;
			charaIconLoadApply.AUTO_SCALING = false;
		}
	}

	public void Suicide(Action didDestroy)
	{
		DidDestroy = didDestroy;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private bool SetTimeLimit()
	{
		string timeLimitString = GetTimeLimitString(m_Info);
		if (string.IsNullOrEmpty(timeLimitString))
		{
			return false;
		}
		if (!Labels["Label_TimeLimit"].enabled)
		{
			Sprites["Mark_New"].gameObject.SetActive(false);
			Labels["Label_TimeLimit"].enabled = true;
		}
		Labels["Label_TimeLimit"].text = timeLimitString;
		return true;
	}

	/// <summary>
	/// Returns empty for an eternal limit, or for a non-management present with more than 3 days
	/// left, and otherwise picks minute, hour or day text. An expired limit gets the minute text
	/// with 0, and under one hour the minutes are clamped to at least 1, so 0 minutes left still
	/// shows 1.
	/// </summary>
	public static string GetTimeLimitString(PresentInfo _info)
	{
		if (_info.TimeLimit.isEternal)
		{
			return string.Empty;
		}
		if (!_info.IsFromManagement && _info.TimeLimit.RestDay > 3)
		{
			return string.Empty;
		}
		if (!_info.TimeLimit.isValid)
		{
			return Localization.Localize("ACCESS_TIMELIMIE_02", 0);
		}
		if (_info.TimeLimit.RestNetHour < 1)
		{
			return Localization.Localize("ACCESS_TIMELIMIE_02", Mathf.Max(1, _info.TimeLimit.RestMin));
		}
		if (_info.TimeLimit.RestNetHour < 24)
		{
			return Localization.Localize("ACCESS_TIMELIMIE_01", _info.TimeLimit.RestHour);
		}
		return Localization.Localize("ACCESS_TIMELIMIE_00", _info.TimeLimit.RestDay);
	}

	public void SetRead()
	{
		Sprites["Mark_New"].gameObject.SetActive(false);
	}

	private void Update()
	{
		SetTimeLimit();
	}

	protected override void OnDestroy()
	{
		DidEnter = null;
		// DidDestroy is cleared after its call so it runs at most once.
		if (DidDestroy != null)
		{
			DidDestroy();
			DidDestroy = null;
		}
		base.OnDestroy();
	}

	private void onEnter()
	{
		if (DidEnter != null)
		{
			DidEnter();
		}
	}
}
