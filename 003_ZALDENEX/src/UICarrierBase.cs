/*
 * Shared base for the carrier pop-up effects. Init stores the hunt scene and UI manager and
 * parents the object under the Enemy panel, and it runs only once. Subclasses advance m_Time
 * themselves, and IsAnimPlaying stays true until it reaches MAX_ANIM_TIME.
 */
using UnityEngine;

/// <summary>
/// 物資演出ベース.
/// </summary>
public class UICarrierBase : MonoBehaviour 
{
	protected const float INTERVAL_TIME = 0.8f;
	protected const float MAX_ANIM_TIME = 3.0f;
	protected const string ALERT_PATH      = "Hunt/UIHunt/UICamera/Anchor/Panel/Enemy";
	protected const string NEON_PATH			= "Hunt/UIHunt/UICamera/Anchor/Panel/UI_Main";
	protected const string RESOUCE_BASE_PATH = "Hunt/Gimmick/Carrier/";

	protected SceneHunt m_Scene = null;
	protected UIMng m_UIMng = null;
	private bool m_Init = false;
	private bool m_IsSound = false;
	/// <summary>
	/// 演出の時間.
	/// </summary>
	protected float m_Time = 0.0f;

	/// <summary>
	/// 消去
	/// </summary>
	public virtual void Dispose()
	{
		GameObject.Destroy(gameObject);
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="uimng">uimng.</param>
	protected virtual void Init(UIMng uimng)
	{
		if (m_Init) return;

		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();

		m_UIMng = uimng;

		// Parenting places the effect under the hunt UI's Enemy panel, found by its path.
		ParentChild.MakeParentChild(GameObject.Find(ALERT_PATH), gameObject);

		m_Init = true;
	}

	/// <summary>
	/// アニメ再生中か.
	/// </summary>
	/// <returns><c>true</c>,when is anim playing.</returns>
	protected virtual bool IsAnimPlaying()
	{
		// True while m_Time is below 3 seconds; subclasses decide when m_Time starts counting.
		return (m_Time < MAX_ANIM_TIME);
	}

	/// <summary>
	/// サウンド演出.
	/// </summary>
	protected void ExecSound()
	{
		// The sound plays only while CardGet is waiting, and m_IsSound then blocks any later calls
		// on this instance.
		if (!m_UIMng.CardGet.IsWait()) return;
		if (m_IsSound) return;
		SoundMng.Inst.SE.Play (SoundDefine.SE.SND3103, false, false);
		m_IsSound = true;
	}

	void Start () 
	{

	}
	
	void Update () 
	{
	}
}
