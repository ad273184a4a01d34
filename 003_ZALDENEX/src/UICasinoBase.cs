/*
 * Base for the casino effect views. Init loads the neon effect named by the subclass and, outside
 * debug mode, parents the view and the neon under fixed scene paths. Subclasses advance m_Time
 * themselves, IsAnimPlaying compares it with MAX_ANIM_TIME, and Dispose destroys both objects.
 */
using UnityEngine;

public class UICasinoBase : MonoBehaviour
{
	protected const float MAX_ANIM_TIME		= 3.0f;
	protected const string ALERT_PATH_DEBUG	= "Camera/Panel";
	protected const string ALERT_PATH	= "Hunt/UIHunt/UICamera/Anchor/Panel/Enemy";
	protected const string NEON_PATH	= "Hunt/UIHunt/UICamera/Anchor/Panel/UI_Main";
	protected const string RESOUCE_BASE_PATH = "Hunt/Gimmick/Casino/";
	
	protected SceneHunt m_Scene;
	protected UIMng m_UIMng;
	protected GameObject m_NeonEffect;
	protected bool m_IsDebug;
	private bool m_Init;
	private bool m_IsSound;
	protected float m_Time;
	
	public virtual void Dispose()
	{
		// The neon is parented under NEON_PATH rather than under this object, so it needs its own
		// Destroy.
		GameObject.Destroy(m_NeonEffect);
		GameObject.Destroy(this.gameObject);
	}
	
	protected virtual void Init(UIMng uimng, string objName, bool isDebug = false)
	{
		if (m_Init)
		{
			return;
		}
		m_NeonEffect = GameObject.Instantiate( MCSceneAssets.Load(RESOUCE_BASE_PATH + objName) ) as GameObject;
		
		if (!isDebug)
		{
			m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
			m_UIMng = uimng;
			ParentChild.MakeParentChild(GameObject.Find(ALERT_PATH), this.gameObject);
			ParentChild.MakeParentChild(GameObject.Find(NEON_PATH), m_NeonEffect);
		}
		m_IsDebug = isDebug;
		m_Init = true;
	}
	
	protected virtual bool IsAnimPlaying()
	{
		// This is only a timer: with m_Time advanced by Time.deltaTime, it stays true for 3.0
		// seconds.
		return (m_Time < MAX_ANIM_TIME);
	}
	
	protected void ExecSound( bool isThreeSeven = false )
	{
		// カード獲得演出中
		if( !m_IsDebug && !m_UIMng.CardGet.IsWait() )
		{
			return;
		}
		if( m_IsSound )
		{
			return;
		}
		if (isThreeSeven)
		{
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2014);
		}
		else
		{
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND3103);
		}
		m_IsSound = true;
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
