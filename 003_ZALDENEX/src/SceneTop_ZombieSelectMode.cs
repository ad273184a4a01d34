/*
 * Wires up the buttons on the mode-select screen. ZSModeBtn adds an NGUI UIButtonMessage to its
 * own object, so a click reaches Btn, which passes the stored index to
 * SceneZombieSelect.PressStageBtn. ZSModeBtnBadge shows or hides an optional badge object.
 * ZSModeBtnClose locks a button behind a level: it shows a limit panel and an unlock-level label
 * and turns off the click and scale components. ZSModeBtn.Init must run before any click, because
 * m_Scene is set only there.
 */
using UnityEngine;

public class ZSModeBtn : MonoBehaviour
{
	SceneZombieSelect	m_Scene ;
	int					m_Idx ;

	public void Init(SceneZombieSelect scene, int idx)
	{
		m_Scene = scene;
		m_Idx = idx;

		// The message targets this same object and names "Btn", so the private method below gets
		// the click by name; renaming Btn means changing this string too.
		UIButtonMessage btn = gameObject.AddComponent<UIButtonMessage>();
		btn.target = gameObject;
		btn.functionName = "Btn";
	}

	void Btn()
	{
		m_Scene.PressStageBtn(m_Idx);
	}
}
public class ZSModeBtnBadge : MCView
{
    [SerializeField]
    private GameObject  _BadgeObj   = null;


    public void Init()
    {
        if (_BadgeObj == null)
        {
            return;
        }
        SetDisplayBadge(false);
    }


    /// <summary>
    /// Needs _BadgeObj to be assigned; unlike Init, it does not check it.
    /// </summary>
    public void SetDisplayBadge(bool isDisp)
    {
        _BadgeObj.SetActive(isDisp);
    }


    #region MonoBehaviour methods
    void Awake()
    {
        if (_BadgeObj == null)
        {
            this.enabled = false;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
    #endregion
}
public class ZSModeBtnClose : MCView
{
    [SerializeField]
    private GameObject _LimitPanel = null;
    [SerializeField]
    private UIButtonMessage _ButtonMessage = null;
    [SerializeField]
    private UIButtonScale _ButtonScale = null;


    public void Init()
    {
        InitInternalLabel(false);

        if ((_LimitPanel == null) || (_ButtonMessage == null) || (_ButtonScale == null))
        {
            return;
        }

        SetDisplayClose(false, 0);
    }


    /// <summary>
    /// isDisp true means locked: the label shows the unlock-level text, clicks and press scaling
    /// are off, and the limit panel is shown. False reverses all of these.
    /// </summary>
    public void SetDisplayClose(bool isDisp, int unLockLevel)
    {
        if (isDisp)
        {
            Labels["Label_PlayerLimmite"].enabled = true;
            Labels["Label_PlayerLimmite"].text = Localization.Localize("GEAR_TEXT_UNLOCK_LV", unLockLevel);
        }
        else
        {
            Labels["Label_PlayerLimmite"].enabled = false;
        }
        _ButtonMessage.enabled = !isDisp;
        _ButtonScale.enabled = !isDisp;
        _LimitPanel.SetActive(isDisp);
    }


    #region MonoBehaviour methods
    void Start()
    {
        if ((_LimitPanel == null) || (_ButtonMessage == null) || (_ButtonScale == null))
        {
            base.enabled = false;
            return;
        }
    }

    void Update()
    {
    }
    #endregion
}
