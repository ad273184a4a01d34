/*
 * Shortcut panel with exit, mail, present and team buttons. Open instantiates the prefab and
 * builds a UIShortCutRModel for mission or non-mission use, and the view runs the show and hide
 * tweens and reports whether one is running. Presses arrive at the on* methods, which do nothing
 * while isValid is false or a tween is running. Otherwise they collect generations 0 and 1 and
 * fire the matching delegate; exit first asks for confirmation in a yes/no dialog.
 */
using UnityEngine;

public class UIShortCutR : MCView, System.IDisposable
{
    [SerializeField]
    private UIShortCutRView _View = null;
    private UIShortCutRModel _Model;
    private bool _IsValid;
    public bool isValid
    {
        get
        {
            return this._IsValid;
        }
        set
        {
            this._IsValid = value;
        }
    }

    public System.Action DidExit;
    public System.Action DidMail;
    public System.Action DidPresent;
    public System.Action DidTeam;

    public static UIShortCutR Open(Camera cam, bool isMission)
    {
        GameObject go = (GameObject)GameObject.Instantiate(MCSceneAssets.Load("Common/UI_ShortCutR"));
        UIShortCutR shortcut = go.GetComponent<UIShortCutR>();
        shortcut.Init(cam, isMission);
        return shortcut;
    }

    public static void TryDisp()
    {
        UIShortCutR shortcut = GameObject.FindObjectOfType(typeof(UIShortCutR)) as UIShortCutR;
        if (shortcut == null)
        {
            return;
        }
        shortcut.Disp();
    }

    public static void TryHide()
    {
        UIShortCutR shortcut = GameObject.FindObjectOfType(typeof(UIShortCutR)) as UIShortCutR;
        if (shortcut == null)
        {
            return;
        }
        shortcut.Hide();
    }

    public static bool TryMoveCheck()
    {
        UIShortCutR shortcut = GameObject.FindObjectOfType(typeof(UIShortCutR)) as UIShortCutR;
        if (shortcut == null)
        {
            return false;
        }
        // True while a view tween is running.
        return shortcut.IsAnim();
    }

    public void Dispose()
    {
        DidExit = null;
        DidMail = null;
        DidPresent = null;
        DidTeam = null;
        // Delegates are cleared before the object is destroyed.
        GameObject.Destroy(this.gameObject);
    }

    // それぞれのオブジェクトのアニメーションが終わっているかを確認する
    public bool IsAnim()
    {
        return this._View.IsAnim;
    }

    public void Disp()
    {
        this._View.StartTween(true);
    }

    public void Hide()
    {
        this._View.StartTween(false);
    }

    public void SetButtonEnable(bool isEnabled)
    {
        // During the main tutorial, calls are ignored, so the buttons stay as Init left them.
        if (this._Model.IsMainTutorial)
        {
            return;
        }
        this._View.SetButtonEnabled(isEnabled);
    }

    private void Init(Camera cam, bool isMission)
    {
        _Model = new UIShortCutRModel(isMission);
        _View.Init(_Model, cam);

        isValid = true;
        // During the main tutorial, buttons start disabled and presses are rejected.
        if (_Model.IsMainTutorial)
        {
            this.SetButtonEnable(false);
            isValid = false;
        }
    }

    private void Update()
    {
        // Checked every frame: while a tutorial runs, buttons are disabled and presses rejected,
        // and only the isValid setter turns presses back on.
        if (TutorialMng.Inst.IsExec())
        {
            this.SetButtonEnable(false);
            isValid = false;
        }
    }

    private void onExit()
    {
        if (!this.isValid || this._View.IsAnim)
        {
            return;
        }
        System.GC.Collect(1);

        // Yes fires DidExit and then closes the dialog; No only closes it.
        var wnd = Dialog_SystemYesNo.Open("MISSION_WND", true, true);
        wnd.DidYes += () =>
        {
            if (this.DidExit != null)
            {
                this.DidExit();
            }
            wnd.Dispose();
        };
        wnd.DidNo += () =>
        {
            wnd.Dispose();
        };
    }

    private void onMail()
    {
        if (!this.isValid || this._View.IsAnim)
        {
            return;
        }
        System.GC.Collect(1);

        if (this.DidMail != null)
        {
            this.DidMail();
        }
    }

    private void onPresent()
    {
        if (!this.isValid || this._View.IsAnim)
        {
            return;
        }
        System.GC.Collect(1);

        if (this.DidPresent != null)
        {
            this.DidPresent();
        }
    }

    private void onTeam()
    {
        if (!this.isValid || this._View.IsAnim)
        {
            return;
        }
        System.GC.Collect(1);

        if (this.DidTeam != null)
        {
            this.DidTeam();
        }
    }
}
