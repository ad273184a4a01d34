/*
 * Base for card reaction animations run as coroutines. Awake calls the overridable Init. Play
 * starts SetAnim, and each SetAnim must call AnimEnd on every exit. isAnim is the component's
 * enabled flag: Play turns it on and AnimEnd turns it off before running the one-shot DidEnd
 * callback.
 */
using UnityEngine;
using System.Collections;
using System;

public abstract class ICardReaction : MonoBehaviour
{
    protected enum EDir
    {
        Left,
        Right,
    }

    [SerializeField]
    protected EDir m_Dir;
    public System.Action DidEnd;
    private Coroutine m_AnimCoroutine;

    //変更に伴いenabledで処理
    public bool isAnim
    {
        // isAnim is stored in enabled, so disabling the component also reads as "not animating".
        get { return enabled; }
        protected set { enabled = value; }
    }

    protected abstract IEnumerator SetAnim(bool isQuick, float delay = 0f, params object[] args);

    public void Play(bool isQuick, float delay = 0f, params object[] args)
    {
        isAnim = true;
        // The previous animation is stopped through its handle, so a repeat Play runs only one
        // animation at a time.
        if (m_AnimCoroutine != null)
        {
            StopCoroutine(m_AnimCoroutine);
        }
        m_AnimCoroutine = StartCoroutine(SetAnim(isQuick, delay, args));
    }

    /// <summary>
    /// Overrides must call base.Init so that the component starts disabled.
    /// </summary>
    protected virtual void Init()
    {
        isAnim = false;
    }

    protected void AnimEnd()
    {
        isAnim = false;
        // DidEnd is cleared before it is invoked, so the callback can register a new DidEnd
        // without losing it.
        var end = DidEnd;
        DidEnd = null;
        if (end != null)
        {
            end();
        }
    }

    void OnDestroy()
    {
        StopCoroutine("SetAnim");
        DidEnd = null;
    }

    private void Awake()
    {
        Init();
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
