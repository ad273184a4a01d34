/*
 * Plays the fame-rank level-up effect by sounding a jingle and opening the UIRenownLvup window.
 * isAnim is true while a reserved effect is open or while the step is not eWait. Either path
 * resets its flags in the window's DidEnd callback.
 */
using UnityEngine;

//---------------------------------------------------------
// 名誉ランクレベルアップ演出
//---------------------------------------------------------
public class QUIDirFameLvup : MonoBehaviour
{

	/* @brief アニメフラグ */
	public bool	ANIM_START =	false;			//!< breif アニメフラグ

	/*
	 * @brief アニメ段階 
	 */
	private	enum EAnim
	{
		eWait,			//!< 待機
		ePlay,			//!< 再生準備
		eAnim,			//!< 再生中
	}
	
	private	EAnim	m_AnimStep = EAnim.eWait;	//!< 演出種類段階

	System.Action m_DidEnd;

	public bool isAnim
	{
		// Lets callers wait until both the reserved path and the step-driven path have finished.
		get { return isReserve || !(m_AnimStep == EAnim.eWait); }
	}

	bool isReserve { get; set; }

	// Use this for initialization
	public void Init()
	{
		isReserve = false;
    }

    public void ReserveAnim(System.Action didEnd)
    {
        isReserve = true;
        SoundMng.Inst.JINGLE.Play(SoundDefine.JINGLE.SND0002);
        var ui = UIRenownLvup.Open();
        ui.DidEnd = () =>
        {
            isReserve = false;
            // The caller's callback runs after isReserve is cleared, so it already sees isAnim as
            // false.
            if (didEnd != null) didEnd();
        };
    }

	// アニメーションセット
	void SetPlay()
	{
        SoundMng.Inst.JINGLE.Play(SoundDefine.JINGLE.SND0002);
        var ui = UIRenownLvup.Open();
        ui.DidEnd = () =>
        {
            m_AnimStep = EAnim.eWait;
            isReserve = false;
            if (m_DidEnd != null)
            {
                m_DidEnd();
                // Cleared after invoking, so a stored callback fires at most once.
                m_DidEnd = null;
            }
        };
		m_AnimStep = EAnim.eAnim;
	}

	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
