/*
 * Shoot button for the ball park. Init must run before SetShootBall, because SetShootBall uses the
 * UIImageButton that Init fetches from the same object.
 */
using UnityEngine;

public class UIBallParkBtn : MCView
{
	[SerializeField]
	private UISlicedSprite m_UIShootBtn = null;
	private UIImageButton m_ImageBtn = null;

	public void Init()
	{
		InitInternalButton();
		m_ImageBtn = gameObject.GetComponent<UIImageButton>();
	}

	public void SetDisp(bool isEnabled)
	{
		gameObject.SetActive(isEnabled);
	}

	public void SetShootBall(bool on)
	{
		var color = m_UIShootBtn.color;
		// Off scales red, green and blue down to 0.35 and on restores them to 1.0; alpha keeps
		// whatever value it had.
		if(on == false)
		{
			color.r = 0.35f;
			color.g = 0.35f;
			color.b = 0.35f;
		}
		else
		{
			color.r = 1.0f;
			color.g = 1.0f;
			color.b = 1.0f;
		}
		m_UIShootBtn.color = color;
		Buttons["Button_Shoot_ball"].enabled = on;
		m_ImageBtn.enabled = on;
	}

	private void Start()
	{
	}

	private void Update()
	{

	}
}
