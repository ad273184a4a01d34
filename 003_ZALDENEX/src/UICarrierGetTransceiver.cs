/*
 * Shows a full-screen transceiver announcement that pauses the game until the player taps. Create
 * instantiates the prefab under the 3D effect camera and calls Init, which starts a glow effect
 * and a scale tween on the language-specific text, darkens the screen, pauses and locks the UI.
 * When the tween finishes, its callback moves to eTouchWait. A touch release then unpauses, stops
 * the glow and fades the screen back, and the next frame unlocks the UI and returns to eWait,
 * which IsEnd reports as finished.
 */
using UnityEngine;

public class UICarrierGetTransceiver : MonoBehaviour
{
    /// <summary>
    /// The order is eTextWait (waiting for the tween callback), then eTouchWait, then eAnimEnd for
    /// one frame, and finally eWait.
    /// </summary>
    private enum EStep
    {
        eWait,
        eTextWait,
        eTouchWait,
        eAnimEnd
    }

    private const string ANIM_2D_PATH = "UIEffect/2DCamera/";
	private const string ANIM_3D_PATH = "UIEffect/3DCamera/";
    private const string ANIM_TEXT = "Text_";
	private const string ANIM_NAME = "S";
	private const string ANIM_TEXT_NAME = "Take 00";
	private const float ANIM_TEXT_TIME = 0.8f;
	private const float ANIM_ALPHA_TIME = 3.2f;
	
	private bool m_Init = false;
	private EStep m_Step = EStep.eWait;
	private UIMng m_UIMng = null;
	private UICardEffectAnim m_GlowAnim = null;
	private TweenScale m_TransScale = null;

	public static UICarrierGetTransceiver Create(UIMng uimng)
	{
		GameObject obj = GameObject.Instantiate (MCSceneAssets.Load ("Hunt/Gimmick/Carrier/Transceiver")) as GameObject;
		UICarrierGetTransceiver anim = obj.AddComponent<UICarrierGetTransceiver>();
		ParentChild.MakeParentChild(GameObject.Find(ANIM_3D_PATH), obj);
		anim.Init(uimng);
		return anim;
	}

	public void Dispose()
	{
		// The glow was created as its own object under the 3D camera, so it is destroyed
		// separately from this object.
		GameObject.Destroy(m_GlowAnim.gameObject);
		GameObject.Destroy(m_TransScale.gameObject);
		GameObject.Destroy(gameObject);
	}
	
	public bool IsEnd()
	{
		// The step becomes eWait again only after the touch and the unlock frame, because Init
		// moves it to eTextWait.
		return (m_Step == EStep.eWait);
	}
	
	void Start()
	{

	}
	
	void Update()
	{
		if (!m_Init) return;
		switch(m_Step) {
		case EStep.eWait:
			break;
		case EStep.eTextWait:
			TextWait();
			break;
		case EStep.eTouchWait:
			TouchWait();
			break;
		case EStep.eAnimEnd:
			AnimEnd();
			break;
		}
	}
	
	private void TextWait()
	{

	}
	
	private void TouchWait()
	{
		// A touch does nothing while a system yes/no dialog is open; see IsTouchUp.
		if (IsTouchUp()) {
				SoundMng.Inst.SE.Play(SoundDefine.SE.SND2016, false, false);
				GameMng.Inst.SetPause(false);
				m_GlowAnim.Stop();
				m_GlowAnim.ScaleStop();
				m_TransScale.gameObject.SetActive(false);
				m_UIMng.Black.FadeOut();
				m_Step = EStep.eAnimEnd;
		}
	}

	private void AnimEnd()
	{
		// Runs one frame after the touch and releases the UI lock set in Init.
		m_UIMng.Locked = false;
		m_Step = EStep.eWait;
	}
	
	private void Init(UIMng uimng)
	{
		m_UIMng = uimng;

		GameObject parent3D = GameObject.Find(ANIM_3D_PATH);
		GameObject glow     = GameObject.Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Carrier/Glow_CallCas")) as GameObject;
		ParentChild.MakeParentChild(parent3D, glow);

		m_GlowAnim = glow.AddComponent<UICardEffectAnim>();
		m_GlowAnim.Init(UICardEffectAnim.EEffect.eGlow, ANIM_NAME);
		m_GlowAnim.SetDisp(true);
		m_GlowAnim.Play();
		m_GlowAnim.ScalePlay();

		// jp names the child shown for the current language (Transceiver_Jp when the language is
		// Japanese) and en names the other one, which is hidden.
		string jp = (Localization.instance.StartingLanguage == NCLanguage.Japanese)?"Transceiver_Jp":"Transceiver_En";
		string en = (Localization.instance.StartingLanguage != NCLanguage.Japanese)?"Transceiver_Jp":"Transceiver_En";

		m_TransScale = transform.FindChild (jp).gameObject.GetComponent<TweenScale>();
		// The tween calls onCallWhenFinished on this object by name when it finishes, and that
		// call is the only way out of eTextWait.
		m_TransScale.eventReceiver = gameObject;
		m_TransScale.callWhenFinished = "onCallWhenFinished";
		m_TransScale.Reset();
		m_TransScale.Play(true);

		GameObject objEn = transform.FindChild (en).gameObject;
		objEn.SetActive(false);

		m_UIMng.Black.FadeIn(0.5f);
		// The game stays paused until TouchWait calls SetPause(false).
		GameMng.Inst.SetPause(true);
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2003, false, false);
		m_UIMng.Locked = true;
		m_Step = EStep.eTextWait;
		m_Init = true;
	}

	private bool IsTouchUp() {
		if(FindObjectOfType<Dialog_SystemYesNo>() != null
		   ) {
			return false;
		}
		if( InputMng.Inst.IsUp()) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Invoked by the tween by name, so renaming this method breaks the move to eTouchWait.
	/// </summary>
	private void onCallWhenFinished() 
	{
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2004, false, false);
		m_Step = EStep.eTouchWait;
	}
}
