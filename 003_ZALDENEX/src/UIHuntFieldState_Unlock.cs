/*
 * Shows a field's lock overlay: child widgets are fully visible while the field is locked and
 * hidden once it is unlocked, and the label shows the unlock level.
 */
using UnityEngine;

public class UIHuntFieldState_Unlock: MCView
{
	[SerializeField] private UILabel _Level;
	private UIWidget[] m_Widgets = new UIWidget[0];

	private void Init()
	{
		// enabled marks that the widgets are not yet gathered, so they are collected only once,
		// whether Awake or UpdateState runs first.
		if(!enabled)
		{
			return;
		}
		m_Widgets = GetComponentsInChildren<UIWidget>();
		enabled = false;
	}

	public void UpdateState( HuntStageInfo info )
	{
		Init();
		bool sw = !info.IsUnlock();
		foreach( UIWidget widget in m_Widgets )
		{
			widget.alpha = sw ? 1f : 0f;
		}
		_Level.text = info.UnlockLevel.ToString();
	}

	private void Awake()
	{
		Init();
	}

	private void Start ()
	{
	
	}
	
	private void Update ()
	{
	
	}
}
