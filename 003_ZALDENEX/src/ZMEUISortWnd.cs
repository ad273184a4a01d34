/// <summary>
/// ZMEUISortWnd.
/// </summary>
public class ZMEUISortWnd : MCView, System.IDisposable
{
	/// <summary>
	/// Sent when the DidSelect event.
	/// </summary>
	public System.Action<ZMESendSortMessage> DidSelect;

	private PSP2CursorBase m_prevCursor;

	/// <summary>
	/// Sent when the DidClose event.
	/// </summary>
	public event System.Action DidClose;

	/// <summary>
	/// パラメータ・ソートウィンドウを開く.
	/// </summary>
	public static ZMEUISortWnd OpenParamator()
	{

		// The window is returned while its open animation is still running; Init has already
		// started it.
		var obj = UnityEngine.GameObject.Instantiate(MCSceneAssets.Load("Azito/CardSelect/UISortParamator")) as UnityEngine.GameObject;
		var wnd = obj.AddComponent<ZMEUISortWnd>();
		wnd.Init();

		return wnd;
	}

	/// <summary>
	/// パレット・ソートウィンドウを開く.
	/// </summary>
	public static ZMEUISortWnd OpenType()
	{

		var obj = UnityEngine.GameObject.Instantiate(MCSceneAssets.Load("Azito/CardSelect/UISortType")) as UnityEngine.GameObject;
		var wnd = obj.AddComponent<ZMEUISortWnd>();
		wnd.Init();

		return wnd;
	}

	/// <summary>
	/// 閉じる
	/// </summary>		
	private bool m_isClose=false;
	public void Dispose()
	{
		// The flag makes repeat calls do nothing, for example when a panel selection and onClose
		// both arrive during the same close.
		if (m_isClose)
			return;
		m_isClose = true;

		// Buttons are disabled so no input reaches the window while the close animation runs;
		// destruction waits for the animation's DidClose callback.
		foreach (var component in Buttons.Values)
		{
			component.SetEnable(false);
		}
		Dialog_DispAction anim = gameObject.GetComponent<Dialog_DispAction>();
		anim.Close();
	}

	private void Init()
	{
		InitInternalButton(false);
		InitInternalPSP2Cursor();
		var panels = transform.GetComponentsInChildren<ZMEUISortPanel>();
		foreach (var com in panels)
		{
			com.Init();
			SetDelegate(com);
		}
		// Buttons stay disabled until the open animation's DidOpen callback enables them again.
		foreach (var component in Buttons.Values)
		{
			component.SetEnable(false);
		}
		Dialog_DispAction anim = gameObject.AddComponent<Dialog_DispAction>();
		anim.Init(transform.FindChild("Anchor/Panel/Popup_SortList").gameObject);
		anim.DidOpen = () =>
		{
			foreach (var component in Buttons.Values)
			{
				component.SetEnable(true);
			}
		};
		anim.DidClose = () =>
		{
			Destroy();
		};
		anim.Open();
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// 破棄するときに呼ばれます.
	/// </summary>
	void Destroy()
	{
		if (DidClose != null)
			DidClose();
		// Handlers are cleared after DidClose is raised, so no callbacks reach listeners after the
		// object is destroyed.
		DidClose = null;
		DidSelect = null;
		UnityEngine.Object.Destroy(gameObject);
	}

	void SetDelegate(ZMEUISortPanel com)
	{
		// DidSelect is raised before Dispose, so listeners get the panel's index and sprite name
		// before the window closes and DidClose fires.
		com.DidSelect += (index, spriteName) =>
		{
			if (DidSelect != null)
			{
				DidSelect(new ZMESendSortMessage(index, spriteName));
			}
			Dispose();
		};
	}

	void onClose()
	{
		Dispose();
	}
}
