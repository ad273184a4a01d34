/*
 * Tutorial variant of the course window. It forces a fixed sprite layout with the gauge hidden.
 * When the window opens, it walks the player through four tutorial talk events, moving pointer
 * arrows between steps, and finally leaves only the normal-course button enabled. Awake destroys
 * this component once the tutorial manager reports the tutorial as finished.
 */
using UnityEngine;
using System.Collections;

// ゲーム開始チュートリアル用処理
public class UICourseWndView_Tutorial : UICourseWndView
{
    [SerializeField]
    private GameObject _arrowNormal;

    [SerializeField]
    private GameObject _arrowNormalx3;

    [SerializeField]
    private GameObject _arrowSpecial;

    private bool m_isEvent = false;

    /// <summary>
    /// Reuses the component's enabled flag as the animation flag.
    /// </summary>
    private bool isAnim {
        get {
            return this.enabled;
        }
        set {
            this.enabled = value;
        }
    }

    // 選択可能狩猟クエのタイプから、表示要素を決定する
    protected override void SetDisplay( HuntStageInfo info ) {

        this._sprFree.gameObject.SetActive(false);

        this._sprNHunt.gameObject.SetActive(true);
        this._spr1stSpHunt.gameObject.SetActive(true);

        this._sprSpHunt.gameObject.SetActive(false);

        this._sprSpTicket.gameObject.SetActive(false);
        this._texSpTicket.gameObject.SetActive(false);

        // Passing null fails the gauge's validity check, so the gauge hides itself.
        _GaugeView.Init(null);

        SetProbabilities(false);
	}
    
    protected override void DidOpenedWindow() {
        foreach( var btn in this.Buttons.Values ) {
            btn.SetEnable(true);
            // Colliders are turned off so the buttons look enabled but ignore taps during the
            // talks.
            btn.GetComponent<Collider> ().enabled = false;
        }

        // The talk sequence can start only here, after the window has opened.
        StartCoroutine (this.TutorialTalk());
    }
    
    IEnumerator TutorialTalk()
    {
        isAnim = true;

        this._arrowNormal.SetActive (true);
        this.StartEvent ();
        // Polls once per frame until the event's close callback clears m_isEvent.
        while (m_isEvent)
            yield return null;

        this._arrowNormal.SetActive (false);
        this._arrowNormalx3.SetActive (true);
        this.StartEvent ();
        while (m_isEvent)
            yield return null;

        this._arrowNormalx3.SetActive (false);
        this._arrowSpecial.SetActive (true);
        this.StartEvent ();
        while (m_isEvent)
            yield return null;

        this._arrowNormal.SetActive (true);
        this._arrowSpecial.SetActive (false);
        this.StartEvent ();
        while (m_isEvent)
            yield return null;

        // After the last talk, every button is disabled except the normal course button.
        foreach( var btn in this.Buttons.Values ) {
            btn.SetEnable(false);
        }
        this.Buttons ["Button_NomalCourse"].SetEnable (true);

        isAnim = false;
    }

    private void StartEvent()
    {
        // The flag is set before the event opens, so the waiting loop cannot pass before the
        // callback fires.
        m_isEvent = true;
        EventAccessor.Open (GameMng.Inst.TutorialMng.GetTutorialEventId (1), () => {
            m_isEvent = false;
        });
        // Advances the tutorial manager after each opened event.
        GameMng.Inst.TutorialMng.SetNextEvent ();
    }

    void Awake() {
        if (GameMng.Inst.TutorialMng.IsEnd){
            Destroy (this);
        }
    }
}
