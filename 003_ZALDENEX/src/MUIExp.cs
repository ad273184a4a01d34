/*
 * Pops up experience and money gains after a delay. Open instantiates the MUIExp prefab, and Init
 * fills one label per positive amount, hides empty label rows, and leaves every tween reset and
 * disabled with the panel transparent. Update waits on m_Timer, built from RagTime or, for
 * rewards, RewardRag, and then starts all alpha and position tweens once. If every label ends up
 * empty, Start closes the view at once. Dispose, also reached through the static Close, raises
 * DidClose before destroying the object.
 */
using UnityEngine;
using System;

public class MUIExp : MCView, IDisposable
{
    public event Action DidClose;
    private const float RagTime = 1.5f;
	private const float RewardRag = 0f;
	private bool m_isAnim;
    private Timer m_Timer = new Timer();
    //---------------------------------------------------
    public static MUIExp Open( int exp, int money, bool isReward )
    {
        GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("Mission/Effect/MUIExp") ) as GameObject;
        MUIExp eff = obj.AddComponent<MUIExp>();
        eff.Init( exp, money, isReward );
        return eff;
    }
    public static void Close()
    {
        MUIExp obj = GameObject.FindObjectOfType( typeof(MUIExp) ) as MUIExp;
        if ( obj == null )
        {
            return;
        }
        obj.Dispose();
    }
    public void Dispose()
    {
        if ( DidClose != null )
        {
            DidClose();
        }
        DidClose = null;
        GameObject.Destroy( gameObject );
    }

    protected void Init( int exp, int money, bool isReward )
    {
		// Example: with isReward true the Timer is built from RewardRag (0), so the tweens start
		// on the first frame where m_Timer.Update() returns true.
		m_Timer  = new Timer( isReward ? RewardRag : RagTime );

        TweenAlpha[] tweens = transform.GetComponentsInChildren<TweenAlpha>();
        TweenPosition[] positions = transform.GetComponentsInChildren<TweenPosition>();
        foreach ( TweenAlpha tw in tweens )
        {
            tw.Reset();
            tw.enabled = false;
        }
        foreach ( TweenPosition tw in positions )
        {
            tw.Reset();
            tw.enabled = false;
        }
        UIPanel panel = transform.GetComponentInChildren<UIPanel>();
        // The panel starts fully transparent and all tweens are held, so nothing shows or moves
        // before the delay has passed.
        panel.alpha = 0.0f;

        InitInternalLabel();

        // 中身を全部なくしておく
        foreach ( UILabel _label in Labels.Values )
        {
            _label.transform.parent.gameObject.SetActive( false );
            _label.text = string.Empty;
        }

        // 経験値が設定されていたら表示する
        if ( exp > 0 )
        {
            // An amount of zero or less leaves its label empty, which hides its row in the loop
            // below.
            Labels[ "Label_Exp" ].text = "+" + exp;
        }
        // お金が設定されていたら表示する
        if ( money > 0 )
        {
            Labels[ "Label_Bolt" ].text = "+" + PresentName.GetQuantity( (int)ZALDENEX.Net.ServerDefine.ITEM_TYPE_BOLT, money );
        }

        // 中身のあるものだけ表示し、全部そろっていなければ位置を0,0に設定
        bool isEmpty = true;
        // Here isEmpty stays true only when every label has text, and then positions are left as
        // the prefab has them. Otherwise every row's parent is moved to the local origin. Example:
        // exp 120 and money 0 show only the exp row, placed at (0,0).
        foreach ( UILabel _label in Labels.Values )
        {
            bool isOpen = (false == string.IsNullOrEmpty( _label.text ));
            _label.transform.parent.gameObject.SetActive( isOpen );
            isEmpty &= isOpen;
        }
        if ( isEmpty )
        {
            return;
        }
        foreach ( UILabel _label in Labels.Values )
        {
            _label.transform.parent.transform.localPosition = Vector3.zero;
        }
    }
	
	void Start()
    {
        // Here isEmpty is true only when every label is empty, for example when exp and money are
        // both zero. The view then disables its Update and closes itself through onEnd.
        bool isEmpty = true;
        foreach ( UILabel _label in Labels.Values )
        {
            isEmpty &= string.IsNullOrEmpty( _label.text );
        }
        // もし入っていなかったら、この処理はさせない
        if ( isEmpty == false )
        {
            return;
        }
        this.enabled = false;
        this.onEnd();
	}
	void Update()
    {
        // m_isAnim makes sure the tweens are started only once.
        if ( m_isAnim )
        {
            return;
        }
        if ( m_Timer.Update() == false )
        {
            return;
        }
        m_isAnim = true;
        TweenAlpha[] tweens = transform.GetComponentsInChildren<TweenAlpha>();
        TweenPosition[] positions = transform.GetComponentsInChildren<TweenPosition>();
        foreach ( TweenAlpha tw in tweens )
        {
            tw.enabled = true;
            tw.Play(true);
        }
        foreach ( TweenPosition tw in positions )
        {
            tw.enabled = true;
            tw.Play(true);
        }
	}

    void onEnd()
    {
        Dispose();
	}
}
