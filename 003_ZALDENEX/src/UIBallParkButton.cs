/// <summary>
/// Shoot button that takes its colour handling and image button from HuntButtonBase; SetShootBall
/// tints it and turns both of its input components on or off.
/// </summary>
public class UIBallParkButton : HuntButtonBase
{
	public void Init()
	{
		InitInternalButton();
		InitBase();
	}

	public void SetDisp(bool isEnabled)
	{
		gameObject.SetActive(isEnabled);
	}

	public void SetShootBall(bool on)
	{
		SetButtonColor(on);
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
