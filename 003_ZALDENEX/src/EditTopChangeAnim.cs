/*
 * Switches the deck-edit top between card mode and equip mode by showing one base-and-button pair
 * and hiding the other. ChangeForceMode swaps the pairs at once. PlayChangeAnim opens the incoming
 * pair with PopupAlpTween and closes the outgoing one, whose finish callbacks then deactivate it.
 * In the animated path, both button colliders are turned off and each comes back only in a close
 * callback, so no button can be pressed mid-switch. Init puts the view into card mode with the
 * equip objects hidden.
 */
using UnityEngine;


/// <summary>
/// カードモードと装備モードの切り替えアニメーションスクリプトを集めたクラス.
/// </summary>
public class EditTopChangeAnim : MonoBehaviour {

	/// <summary>
	/// カードベース.
	/// </summary>

	[SerializeField] GameObject _CardBase;
	/// <summary>
	/// 装備ベース.
	/// </summary>
	[SerializeField] GameObject _EquipBase;
	/// <summary>
	/// カードボタン.
	/// </summary>
	[SerializeField] GameObject _CardButton;
	/// <summary>
	/// 装備ボタン.
	/// </summary>
	[SerializeField] GameObject _EquipButton;
	[SerializeField] BoxCollider _CardButtonCollider;
	[SerializeField] BoxCollider _EquipButtonCollider;
	/// <summary>
	/// カードベースのポップアニメーション.
	/// </summary>
	[SerializeField] PopupAlpTween _CardBaseTween;
	/// <summary>
	/// 装備ベースのポップアニメーション.
	/// </summary>
	[SerializeField] PopupAlpTween _EquipBaseTween;
	/// <summary>
	/// カードボタンのポップアニメーション.
	/// </summary>
	[SerializeField] PopupAlpTween[] _CardButtonTween = null;
	/// <summary>
	/// 装備ボタンのポップアニメーション.
	/// </summary>
	[SerializeField] PopupAlpTween[] _EquipButtonTween = null;
	[SerializeField] UIButton _EquipUIButton;

	/// <summary>
	/// The int overloads below treat 0 as card mode and any other value as equip mode.
	/// </summary>
	private UIDeckTop.EEditMode m_EditMode = UIDeckTop.EEditMode.eCard;

	public void Init() {
		m_EditMode = UIDeckTop.EEditMode.eCard;
		_EquipBase.SetActive(false);
		_EquipButton.SetActive(false);
	}

	/// <summary>
	/// エディットモードをアニメーションを再生しないで変更.
	/// </summary>
	/// <param name="editMode">Edit mode.</param>
	public void ChangeForceMode(UIDeckTop.EEditMode editMode) {
		m_EditMode = editMode;
		ChangeForceMode((int)m_EditMode);
	}

	/// <summary>
	/// エディットモードをアニメーションを再生して変更.
	/// </summary>
	/// <param name="editMode">Edit mode.</param>
	public void PlayChangeAnim(UIDeckTop.EEditMode editMode) {
		m_EditMode = editMode;
		ChangeEditMode((int)m_EditMode);
	}

	public void PlayChangeAnim(EditTopCard.EEditMode editMode) {
		// The cast maps by numeric value, so EditTopCard's eCard (0) and eEquip (1) reach
		// ChangeEditMode as 0 and 1.
		m_EditMode = (UIDeckTop.EEditMode)editMode;
		ChangeEditMode((int)m_EditMode);
	}

	/// <summary>
	/// エディットモードをアニメーションを再生しないで変更.
	/// 内部でのみ呼び出すこと.
	/// </summary>
	private void ChangeForceMode(int editMode) {
		// In the instant switch, only the incoming button's collider is enabled. The outgoing pair
		// is deactivated without touching its collider.
		if (editMode == 0) {
			_CardBase.SetActive(true);
			_CardButton.SetActive(true);
			_CardButtonCollider.enabled = true;
			_EquipBase.SetActive(false);
			_EquipButton.SetActive(false);
		}
		else {
			_CardBase.SetActive(false);
			_CardButton.SetActive(false);
			_EquipBase.SetActive(true);
			_EquipButton.SetActive(true);
			_EquipButtonCollider.enabled = true;
		}
		this.SetButtonColor();
	}

	/// <summary>
	/// エディットモードをアニメーションを再生して変更.
	/// 内部でのみ呼び出すこと.
	/// </summary>
	private void ChangeEditMode(int editMode) {
		// ポップアニメーションのセットアップを行う.
		// アニメ時間.
		_CardBaseTween.duration = 0.3f;
		_EquipBaseTween.duration = 0.3f;
		// アニメ遅延時間.
		_CardBaseTween.delay = 0.0f;
		_EquipBaseTween.delay = 0.0f;

		// Every button tween gets the same 0.3-second duration and zero delay as the base tweens,
		// so the opening and closing animations run in step.
		for (int i = 0; i < _CardButtonTween.Length; ++i) {
			// アニメ時間.
			_CardButtonTween[i].duration = 0.3f;
			// アニメ遅延時間.
			_CardButtonTween[i].delay = 0.0f;
		}
		for (int i = 0; i < _EquipButtonTween.Length; ++i) {
			// アニメ時間.
			_EquipButtonTween[i].duration = 0.3f;
			// アニメ遅延時間.
			_EquipButtonTween[i].delay = 0.0f;
		}
		// Each collider is re-enabled by the close callback of the opposite button. For example,
		// switching to equip turns the equip collider back on when the card button tweens finish
		// closing.
		_CardButtonCollider.enabled = false;
		_EquipButtonCollider.enabled = false;

		if (editMode == 0) {
			_CardBase.SetActive(true);
			// The incoming base is activated before Open so its tween can run. The outgoing base
			// stays active until its close callback fires.
			_CardBaseTween.Open();
			_EquipBaseTween.Close(onFinishEquipBaseTween);

			_CardButton.SetActive(true);
			this.SetButtonColor();
			for (int i = 0; i < _CardButtonTween.Length; ++i) {
				_CardButtonTween[i].Open();
			}
			for (int i = 0; i < _EquipButtonTween.Length; ++i) {
				_EquipButtonTween[i].Close(onFinishEquipButtonTween);
			}
		}
		else {
			_EquipBase.SetActive(true);
			_EquipBaseTween.Open();
			_CardBaseTween.Close(onFinishCardBaseTween);

			_EquipButton.SetActive(true);
			this.SetButtonColor();
			for (int i = 0; i < _EquipButtonTween.Length; ++i) {
				_EquipButtonTween[i].Open();
			}
			for (int i = 0; i < _CardButtonTween.Length; ++i) {
				_CardButtonTween[i].Close(onFinishCardButtonTween);
			}
		}
	}

	private void SetButtonColor() {
		// GetComponentsInChildren skips inactive objects by default, so this runs after the
		// incoming button is activated to include its sprites.
		UISprite[] buttonSprites = this.gameObject.GetComponentsInChildren<UISprite>();
		foreach (UISprite buttonSprite in buttonSprites) {
			buttonSprite.color = Color.white;
		}
	}

	// カードベースのポップアニメーション終了時のコールバック.
	private void onFinishCardBaseTween() {
		_CardBase.SetActive(false);
	}

	// カードボタンのポップアニメーション終了時のコールバック.
	private void onFinishCardButtonTween() {
		_CardButton.SetActive(false);
		this._EquipUIButton.enabled = false;// 一瞬表示するので、先に切っておく
		// The equip collider comes back only once the card button has finished closing.
		_EquipButtonCollider.enabled = true;
	}

	// 装備ベースのポップアニメーション終了時のコールバック.
	private void onFinishEquipBaseTween() {
		_EquipBase.SetActive(false);
	}

	// 装備ボタンのポップアニメーション終了時のコールバック.
	private void onFinishEquipButtonTween() {
		_EquipButton.SetActive(false);
		// The card collider comes back only once the equip button has finished closing.
		_CardButtonCollider.enabled = true;
	}
}
