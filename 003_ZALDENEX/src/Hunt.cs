/*
 * Hosts a hunt scene: Start picks an online or offline IHunt from the player's play mode, Update
 * ticks the app timer and calls Init on every frame where IsInitEnd reports true, and OnDestroy
 * terminates it unless the app is exiting.
 */
using UnityEngine;


interface IHunt
{
	bool IsInitEnd();
	void Init();
	void Terminate();
	void Pause();
	void Resume();
}

public class Hunt : MonoBehaviour
{
	private IHunt m_IHunt = null;
	[SerializeField]
	private HunterView m_HunterView = null;
	[SerializeField]
	private UIMng m_UIMng = null;
	[SerializeField]
	private HEnemyEmitter m_HEnemyEmitter = null;

	private void Awake()
	{
		ZALDENEXApp.SharedInstance.ResetTimer();
	}

	void Start ()
	{
		if ( m_HEnemyEmitter == null )
		{
			ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
			return;
		}
		
		// Any other play mode leaves m_IHunt null, so Update and OnDestroy do nothing.
		switch (GameMng.Inst.PlayerInfo.CurrentPlayMode)
		{
		case PlayerStatus.ePlayMode.eOnlineHunt:
			m_IHunt = new OnlineHunt(m_HunterView, m_UIMng, m_HEnemyEmitter);
			GameMng.Inst.HuntInfo.DeleteTmpHighScore();
			break;
		case PlayerStatus.ePlayMode.eOfflineHunt:
			m_IHunt = new OfflineHunt(m_HunterView, m_UIMng, m_HEnemyEmitter);
			NetMng.NativeDeleteConnectionCheckList();
			break;
		}
	}

	void OnDestroy()
	{
		if ( ZALDENEXApp.IsExitingApp() )
			return;
		
		if ( m_IHunt != null )
		{
			m_IHunt.Terminate();
			m_IHunt = null;
		}
	}

	void Update ()
	{
		if ( m_IHunt != null )
		{
			ZALDENEXApp.SharedInstance.CountTimer();
			
			if ( m_IHunt.IsInitEnd() )
			{
				m_IHunt.Init();
			}
		}
	}
}
