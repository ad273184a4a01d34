using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screen side of the multi hunt: the player (gun, sight, cameras), the other members' sights
/// and chat, the timer, the wave gauge, the rewards picked up and the jingles. It tells the scene
/// when the time is up or cleared (game finish), what chat the player sent and where a shot hit.
/// </summary>
public class SceneMultiHuntView : MonoBehaviour
{
	/// <summary>Chat words: this key followed by the word number.</summary>
	private const string CHAT_WORD_HEADER = "MULTIPLAY_POPUP_CHAT_LIST_0";
	private const string CHAT_WORD_PARAM = "00";

	private SceneMultiHuntModel m_Model;
	private bool m_IsRight;
	private MHPlayerCtrl m_PlayerCtrl;
	private UIMHMemberCtrl m_MemberCtrl;
	private UIMHTimerCtrl m_TimerCtrl;
	private UIMHWaveCtrl m_WaveCtrl;
	private UIMHRewardCtrl m_RewardCtrl;
	private UIMHViewEffectCtrl m_EffectCtrl;
	private MultiHuntChatWindow m_ChatWindow;

	private Action<int> m_DidGameFinish;
	private Action<int> m_DidChat;
	private Action<RaycastHit> m_DidShot;

	/// <summary>
	/// Opens the hunt's screen parts, on the side the player's config puts them.
	/// </summary>
	public void Init(SceneMultiHuntModel model)
	{
		m_Model = model;
		m_IsRight = ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eRight;

		m_PlayerCtrl = MHPlayerCtrl.Open(m_IsRight);
		m_PlayerCtrl.EntryCallback((RaycastHit hit) =>
		{
			if (m_DidShot != null)
			{
				m_DidShot(hit);
			}
		});
		Camera camera2D = m_PlayerCtrl.CurrentCamera2D;
		Camera camera3D = m_PlayerCtrl.CurrentCamera;

		m_MemberCtrl = UIMHMemberCtrl.Open(m_IsRight, model.GetAllPlayersCumtomProperties(), m_PlayerCtrl, camera2D, camera3D);
		m_MemberCtrl.EntryCallbackChat(OpenChat);

		m_TimerCtrl = UIMHTimerCtrl.Open(camera2D);
		m_TimerCtrl.EntryCallBack((int clearTime) =>
		{
			if (m_DidGameFinish != null)
			{
				m_DidGameFinish(clearTime);
			}
		});

		m_WaveCtrl = UIMHWaveCtrl.Open(m_IsRight, camera2D);
		m_RewardCtrl = UIMHRewardCtrl.Open(m_IsRight, camera2D);
		m_EffectCtrl = UIMHViewEffectCtrl.Open(this, model.IsMasterClient, camera2D, camera3D);
	}

	/// <summary>
	/// Sets who is told of the game's finish (with the clear time in ms), of a chat word sent and of a shot.
	/// </summary>
	public void EntryCallBack(Action<int> didGameFinish, Action<int> didChat, Action<RaycastHit> didShot)
	{
		m_DidGameFinish = didGameFinish;
		m_DidChat = didChat;
		m_DidShot = didShot;
	}

	public void Dispose()
	{
		m_DidGameFinish = null;
		m_DidChat = null;
		m_DidShot = null;
		if (m_ChatWindow != null)
		{
			m_ChatWindow.Dispose();
			m_ChatWindow = null;
		}
		if (m_EffectCtrl != null) { m_EffectCtrl.Dispose(); m_EffectCtrl = null; }
		if (m_RewardCtrl != null) { m_RewardCtrl.Dispose(); m_RewardCtrl = null; }
		if (m_WaveCtrl != null) { m_WaveCtrl.Dispose(); m_WaveCtrl = null; }
		if (m_TimerCtrl != null) { m_TimerCtrl.Dispose(); m_TimerCtrl = null; }
		if (m_MemberCtrl != null) { m_MemberCtrl.Dispose(); m_MemberCtrl = null; }
		if (m_PlayerCtrl != null) { m_PlayerCtrl.Dispose(); m_PlayerCtrl = null; }
		m_Model = null;
	}

	public Camera GetPlayerCamera() { return m_PlayerCtrl.CurrentCamera; }
	public Camera GetUICamera() { return m_PlayerCtrl.CurrentCamera2D; }
	public Transform GetSightTransform() { return m_PlayerCtrl.GetSightTransform(); }

	/// <summary>Remaining hunt time in ms.</summary>
	public int GetRestHuntTime()
	{
		return m_TimerCtrl.GetRestHuntTime();
	}

	//--- RPC flags the start jingle waits on ---
	public void ResetRecieveRPC() { m_Model.ResetRecieveRPC(); }
	public bool IsRecieveRPC() { return m_Model.IsRecieveRPC; }

	/// <summary>
	/// Shows the wave count out of the maximum and starts its knock-down gauge afresh.
	/// </summary>
	public void SetWaveCount(int waveCount, int maxWaveCount)
	{
		m_WaveCtrl.SetMaxWave(maxWaveCount);
		m_WaveCtrl.AddWave(waveCount);
		m_WaveCtrl.ClearKillCountInWave();
	}

	/// <summary>
	/// Everyone is in step: the timer takes the master client's remaining time (ms).
	/// </summary>
	public void SetCompeleteSync(int restHuntTime)
	{
		m_TimerCtrl.ReviseTimer(restHuntTime);
		m_EffectCtrl.SetCompleteSync();
	}

	public void ResetCompeleteSync()
	{
		m_EffectCtrl.ResetCompleteSync();
	}

	/// <summary>Starts the hunt timer (first wave).</summary>
	public void TimerStartForGameStart()
	{
		m_TimerCtrl.StartTimer();
	}

	/// <summary>Lets the hunt timer run on (later waves).</summary>
	public void TimerStartForWaveStart()
	{
		m_TimerCtrl.ResumeTimer();
	}

	public void SetGameStart(Action<int> didError, Action didEnd)
	{
		m_EffectCtrl.SetGameStart(didError, didEnd);
	}

	public void SetWaveStart(int waveCount, int maxWaveCount, Action<int> didError, Action didEnd)
	{
		m_EffectCtrl.SetWaveStart(waveCount, maxWaveCount, didError, didEnd);
	}

	/// <summary>
	/// The wave is over: the timer stops while the wave-finish jingle plays; didEnd follows it.
	/// </summary>
	public void SetWaveFinish(Action didEnd)
	{
		m_TimerCtrl.StopTimer();
		m_EffectCtrl.SetWaveFinish(didEnd);
	}

	/// <summary>
	/// The last wave is over: after the wave-finish jingle the timer is cleared, which reports the
	/// game's finish with the clear time. (didEnd, the next wave's start, does not come.)
	/// </summary>
	public void WaveFinishToGameFinish(Action didEnd)
	{
		m_TimerCtrl.StopTimer();
		m_EffectCtrl.SetWaveFinish(() => m_TimerCtrl.SetClear());
	}

	/// <summary>
	/// The game is over: the player is locked, and the clear or failure jingle plays; didEnd gets
	/// the action that ends the loading shown after it.
	/// </summary>
	public void SetGameFinish(int clearTime, Action<Action> didEnd)
	{
		m_TimerCtrl.StopTimer();
		m_PlayerCtrl.SetGameFinishLock(true);
		if (m_ChatWindow != null)
		{
			m_ChatWindow.Dispose();
		}
		m_EffectCtrl.SetGameFinished(m_Model.IsGameClear, didEnd);
	}

	/// <summary>
	/// An enemy hit the player: the damage comes off the time, the screen flashes and shakes.
	/// </summary>
	public void SetDamage(short damage)
	{
		m_TimerCtrl.SetDamage(damage);
		m_EffectCtrl.SetDamage(() => m_PlayerCtrl.SetDamage());
	}

	public void OnHitShoot(bool isHead)
	{
		m_PlayerCtrl.OnHitShoot(isHead);
	}

	/// <summary>
	/// What the player's shot did, sent to the others with the player's sight.
	/// </summary>
	public void SetShotFlag(int hitCount, int headShotCount)
	{
		UIMHMemberCtrl.eShot shot = (headShotCount > 0) ? UIMHMemberCtrl.eShot.eHeadShot : ((hitCount > 0) ? UIMHMemberCtrl.eShot.eHit : UIMHMemberCtrl.eShot.eMiss);
		m_MemberCtrl.Shoot = (byte)shot;
	}

	/// <summary>
	/// Enemies were knocked down: the wave gauge moves on.
	/// </summary>
	public void IncKillCountInWave(byte[] enemyIndex)
	{
		m_WaveCtrl.IncKillCountInWave(enemyIndex);
		m_WaveCtrl.ProgressUpdate();
	}

	/// <summary>
	/// An enemy dropped a reward box of the rarity: it flies to the player and joins the boxes.
	/// </summary>
	public void SetDropReward(Transform viewTransform, int rarity)
	{
		m_PlayerCtrl.GetTresure(viewTransform, (UIMHRewardModel.boxGrade)rarity, (UIMHRewardModel.boxGrade grade) => m_RewardCtrl.addBox(grade));
	}

	/// <summary>
	/// A member's chat word ({game player ID, word number}).
	/// </summary>
	public void SetChatReceive(object[] param)
	{
		m_MemberCtrl.SetChat(Convert.ToInt32(param[0]), Convert.ToInt32(param[1]), CHAT_WORD_HEADER, CHAT_WORD_PARAM);
	}

	public void SetPlayerDisconnect(int playerID)
	{
		m_MemberCtrl.SetPlayerDisconnect(playerID);
	}

	public void SetOtherPlayerDisconnect(int selfPlayerID)
	{
		m_MemberCtrl.SetOtherPlayerDisconnect(selfPlayerID);
	}

	/// <summary>
	/// Shows the error message (the key's text with the cause); didEnd follows its OK.
	/// </summary>
	public void SetDispError(string messageKey, int errorCause, Action didEnd)
	{
		Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.Localize(messageKey, errorCause), true, true, true);
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			if (didEnd != null)
			{
				didEnd();
			}
		};
	}

	/// <summary>
	/// The chat button: opens the word list (the gun is locked meanwhile); a chosen word goes to the scene.
	/// </summary>
	private void OpenChat()
	{
		if (m_ChatWindow != null)
		{
			return;
		}
		m_PlayerCtrl.SetLockForChat(true);
		m_ChatWindow = MultiHuntChatWindow.Open((int index) =>
		{
			if (m_DidChat != null)
			{
				m_DidChat(index);
			}
		}, () =>
		{
			m_ChatWindow = null;
			if (m_PlayerCtrl != null)
			{
				m_PlayerCtrl.SetLockForChat(false);
			}
		}, CHAT_WORD_HEADER, CHAT_WORD_PARAM);
		m_ChatWindow.SetPositionForMultiHuntMain(m_IsRight);
	}
}
