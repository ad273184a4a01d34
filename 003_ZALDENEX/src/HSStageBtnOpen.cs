/*
 * Drives one openable hunt stage button, showing that stage's card rate both as a whole-number
 * percent and as a bar. Init stores the scene and stage index, which SetDisp and Btn read later,
 * so Init must come first. A press reaches the scene only when the player's card count is below
 * its maximum. The ticker inherited from the base class is initialized and shown along with the
 * button.
 */
using UnityEngine;

/// <summary>
/// ハントステージを解放制御
/// </summary>
public class HSStageBtnOpen : IUIHuntStageBtn
{
	[SerializeField]
	private GameObject _TutorialItem;

	private SceneHuntSelect m_Scene;
	private int m_Idx;
	private bool m_BaseScaleSet;
	private float m_BaseScaleX;

	/// <summary>
	/// シーン初期化
	/// </summary>
	public void Init(SceneHuntSelect scene, int idx, bool valid) {
		m_Scene = scene;
		m_Idx = idx;
		if (valid) {
			float per = GameMng.Inst.HuntInfo.GetHuntStageInfo(m_Idx).GetCardRate();

			UILabel label = this.gameObject.transform.FindChild("Label_Per").gameObject.GetComponent<UILabel>();
			// The cast truncates rather than rounds, so a rate of 0.456 becomes 45.6 and displays
			// as "45".
			label.text = ((int)(per * 100)).ToString();
			this.GetComponentInChildren<UISlider>().sliderValue = per;
			// カードが満タンの場合は操作不可能にする
			if (GameMng.Inst.PlayerInfo.Card.MaxCard - GameMng.Inst.PlayerInfo.Card.Num <= 0) {
				var button = this.transform.GetComponent<UIButton>();
				if (button != null) {
					button.disabledColor = new Color(1f, 1f, 1f, 1f);
					button.SetEnable(false);
				}
			} else {
				// UIButtonMessage calls the method named here, the private Btn below, on this
				// object when the button is clicked.
				UIButtonMessage msg = this.gameObject.AddComponent<UIButtonMessage>();
				msg.target = this.gameObject;
				msg.functionName = "Btn";
			}
			GameObject _PointRed = this.gameObject.transform.FindChild("Point_Red").gameObject;
			// After reparenting, Point_Red is no longer under this object, so SetActive(false) on
			// the button does not hide it.
			_PointRed.transform.parent = this.gameObject.transform.parent;
		}
		else {
			this.gameObject.SetActive(false);
		}

		// The ticker is initialized even for an invalid stage; with isDisp false it loads no list
		// and stays inactive.
		base.StageTicker.Init(idx,valid, false);

		if(_TutorialItem != null)
		{
			// The tutorial item is visible only while the tutorial has not ended.
			_TutorialItem.SetActive(GameMng.Inst.TutorialMng.IsEnd == false);
		}
	}

	public void SetDisp( bool disp ) {
		this.gameObject.SetActive( disp );
		base.StageTicker.SetDisplay(disp);

		if( disp ) {
			float per = GameMng.Inst.HuntInfo.GetHuntStageInfo(m_Idx).GetCardRate();

			UILabel label = this.gameObject.transform.FindChild("Label_Per").gameObject.GetComponent<UILabel>();
			label.text = ((int)(per * 100)).ToString();

			GameObject _Back = this.gameObject.transform.FindChild("Progress Bar/Foreground").gameObject;
			// A zero or negative rate hides the fill sprite instead of scaling it to zero width.
			if (per <= 0) {
				//Foregroundの色指定を非表示にする
				var sprite = _Back.GetComponent<UIFilledSprite>();
				sprite.enabled = false;
			}
			else {
				Vector3 slider = _Back.transform.localScale;
				// The width is the rate times the bar's original width, taken on the first call.
				if (!m_BaseScaleSet) {
					m_BaseScaleX = slider.x;
					m_BaseScaleSet = true;
				}
				// For example, a base X scale of 200 and a rate of 0.25 give 50.
				slider.x = m_BaseScaleX * per;
				_Back.transform.localScale = slider;
			}
		}
	}

	public void SetEnabled(bool enabled)
	{
		// Turning off the collider stops the button from receiving clicks.
		this.GetComponent<BoxCollider>().enabled = enabled;
	}

	private void Start () {
	}

	private void Update() {
	}

	private void Btn() {
		m_Scene.PressStageBtn( m_Idx );
	}
}
