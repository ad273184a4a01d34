using UnityEngine;

/// <summary>
/// The screen of the hunt: holds its parts (timer, sight, bullets, card get, marks, black and
/// red panels, directions, the tutorial guide) and the cameras and objects the gimmicks use, and
/// the locks with which a gimmick's direction holds the scene. Parts not set in the scene are
/// looked up under this object by Init.
/// </summary>
public class UIMng : MonoBehaviour
{
	private const string BULLET_SHOT_POS = "Main Camera/BulletShotPos";
	private const string MAP_BASE = "MAP_BASE";
	private const string EFFECT_2D_CAMERA = "UIEffect/2DCamera";

	[SerializeField] private Camera m_UICamera;
	[SerializeField] private Camera m_MapCamera;
	[SerializeField] private Camera m_Eff2DCamera;
	[SerializeField] private GameObject m_MapBase;
	[SerializeField] private GameObject m_BulletShotPos;

	[SerializeField] private UIBulletMng m_BulletMng;
	[SerializeField] private UICardGet m_CardGet;
	[SerializeField] private UIBlack m_Black;
	[SerializeField] private UIRed m_Red;
	[SerializeField] private UIHuntTimer m_Timer;
	[SerializeField] private UITarget m_Target;
	[SerializeField] private UIPanelTouch m_PanelTouch;
	[SerializeField] private UIHuntTutorial m_Tutorial;
	[SerializeField] private UIEnemyCount m_EnemyCount;
	[SerializeField] private UIHit m_Hit;
	[SerializeField] private UIFlush m_Flush;
	[SerializeField] private UIHuntDirection m_GameStart;
	[SerializeField] private UIHuntDirection m_HuntResult;
	[SerializeField] private UIHuntDirection m_BossAppTxt;

	/// <summary>
	/// The parts shown only while the hunt is played (sight, bullets, timer, count).
	/// </summary>
	[SerializeField] private GameObject m_GameDisp;

	/// <summary>
	/// The "time up" mark.
	/// </summary>
	[SerializeField] private GameObject m_TimeUp;

	/// <summary>
	/// While true, the scene does not move on (a gimmick's direction has the screen).
	/// </summary>
	public bool Locked { get; set; }

	/// <summary>
	/// While true, the scene does not judge the end of the hunt (a gimmick is ending it itself).
	/// </summary>
	public bool LockEndJudge { get; set; }

	public Camera UICamera { get { return m_UICamera; } }
	public Camera MapCamera { get { return m_MapCamera; } }
	public Camera Eff2DCamera { get { return m_Eff2DCamera; } }
	public GameObject MapBase { get { return m_MapBase; } }
	public GameObject BulletShotPos { get { return m_BulletShotPos; } }

	public UIBulletMng BulletMng { get { return m_BulletMng; } }
	public UICardGet CardGet { get { return m_CardGet; } }
	public UIBlack Black { get { return m_Black; } }
	public UIRed Red { get { return m_Red; } }
	public UIHuntTimer Timer { get { return m_Timer; } }
	public UITarget Target { get { return m_Target; } }
	public UIPanelTouch PanelTouch { get { return m_PanelTouch; } }
	public UIHuntTutorial Tutorial { get { return m_Tutorial; } }
	public UIEnemyCount EnemyCount { get { return m_EnemyCount; } }
	public UIHit Hit { get { return m_Hit; } }
	public UIFlush Flush { get { return m_Flush; } }
	public UIHuntDirection GameStart { get { return m_GameStart; } }
	public UIHuntDirection HuntResult { get { return m_HuntResult; } }
	public UIHuntDirection BossAppTxt { get { return m_BossAppTxt; } }

	/// <summary>
	/// Finds the parts not set in the scene and makes them ready: the hunt starts unlocked, with the
	/// play parts and the time-up mark hidden.
	/// </summary>
	public void Init()
	{
		if (m_UICamera == null) m_UICamera = FindPart<Camera>();
		if (m_MapCamera == null) m_MapCamera = Camera.main;
		if (m_Eff2DCamera == null) m_Eff2DCamera = FindCamera(EFFECT_2D_CAMERA);
		if (m_MapBase == null) m_MapBase = GameObject.Find(MAP_BASE);
		if (m_BulletShotPos == null) m_BulletShotPos = GameObject.Find(BULLET_SHOT_POS);

		if (m_BulletMng == null) m_BulletMng = FindPart<UIBulletMng>();
		if (m_CardGet == null) m_CardGet = FindPart<UICardGet>();
		if (m_Black == null) m_Black = FindPart<UIBlack>();
		if (m_Red == null) m_Red = FindPart<UIRed>();
		if (m_Timer == null) m_Timer = FindPart<UIHuntTimer>();
		if (m_Target == null) m_Target = FindPart<UITarget>();
		if (m_PanelTouch == null) m_PanelTouch = FindPart<UIPanelTouch>();
		if (m_Tutorial == null) m_Tutorial = FindPart<UIHuntTutorial>();
		if (m_EnemyCount == null) m_EnemyCount = FindPart<UIEnemyCount>();
		if (m_Hit == null) m_Hit = FindPart<UIHit>();
		if (m_Flush == null) m_Flush = FindPart<UIFlush>();
		if (m_GameStart == null) m_GameStart = FindDirection("GameStart");
		if (m_HuntResult == null) m_HuntResult = FindDirection("HuntResult");
		if (m_BossAppTxt == null) m_BossAppTxt = FindDirection("BossAppTxt");

		Locked = false;
		LockEndJudge = false;

		m_BulletMng.Init();
		m_CardGet.Init(m_Black);
		m_Red.Init();
		m_Target.Init(m_MapCamera);
		m_Black.Disp(false);
		m_PanelTouch.Valid(false);
		TimeIsUp(false);
	}

	/// <summary>
	/// Shows or hides the "time up" mark.
	/// </summary>
	public void TimeIsUp(bool isTimeUp)
	{
		if (m_TimeUp != null)
		{
			m_TimeUp.SetActive(isTimeUp);
		}
	}

	/// <summary>
	/// Shows the play parts once the start direction is over (hidden before it); the hunt's countdown, stopped since the
	/// scene's start, runs from then on.
	/// </summary>
	public void DispGameStart(bool disp)
	{
		if (m_GameDisp != null)
		{
			m_GameDisp.SetActive(disp);
		}
		if (disp)
		{
			m_Timer.Resume();
		}
	}

	/// <summary>
	/// Hides the play parts for the result.
	/// </summary>
	public void DispGameEnd()
	{
		DispGameStart(false);
	}

	/// <summary>
	/// The first part of that type under this object, shown or not.
	/// </summary>
	private T FindPart<T>() where T : Component
	{
		T[] parts = GetComponentsInChildren<T>(true);
		return (parts.Length > 0) ? parts[0] : null;
	}

	/// <summary>
	/// The direction under this object whose object has that name.
	/// </summary>
	private UIHuntDirection FindDirection(string name)
	{
		foreach (UIHuntDirection direction in GetComponentsInChildren<UIHuntDirection>(true))
		{
			if (direction.name == name)
			{
				return direction;
			}
		}
		return null;
	}

	private static Camera FindCamera(string path)
	{
		GameObject obj = GameObject.Find(path);
		return (obj != null) ? obj.GetComponent<Camera>() : null;
	}
}
