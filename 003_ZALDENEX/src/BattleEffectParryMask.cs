/*
 * Creates a short-lived mask over the cards for parry and counter effects. Open instantiates the
 * flush_mask prefab, attaches this component, starts its tweens and places the object under the
 * given parent. After a 0.26 s delay, the child sprite fades from 0.65 to 0 alpha over 0.13 s
 * while the object grows from scale 1 to 1.25. The fade's finish callback then destroys the
 * object, about 0.39 s after Open.
 */
using UnityEngine;

/// <summary>
/// バトルのパリィ、カウンター時に
/// カード群をマスクするマスクのアニメーション
/// </summary>
public class BattleEffectParryMask : MonoBehaviour 
{
    private const float _TweenAnimTime = 0.13f;

    /// <summary>
    /// 親Transform以下にマスクを作る
    /// </summary>
    /// <param name="parentObj">親Transform</param>
    /// <returns></returns>
    public static BattleEffectParryMask Open( Transform parentObj ) 
    {
        var maskObj = Instantiate( MCSceneAssets.Load( "CardBattle/flush_mask" ) ) as GameObject;

        var mask    = maskObj.AddComponent<BattleEffectParryMask>();
        mask.Init();

        // The local scale, position and rotation are set after parenting, so they are relative to
        // parentObj.
        mask.transform.parent = parentObj;
        mask.transform.localScale = Vector3.one;
        // 一番奥まで来ると見えなくなるため、マスクを１枚前に出す
        mask.transform.localPosition = new Vector3(0.0f, 0.0f, -( 0.5f) );
        mask.transform.localRotation = Quaternion.AngleAxis(0.0f, Vector3.up);

        var maskLayerFinder = mask.gameObject.AddComponent<LayerFinder>();

        maskLayerFinder.Set( "Room" );
        
        return mask;
    }
    private void Init()
    {
        var sprite  = GetComponentInChildren<UISprite>();
        
        // アニメーション

        var alpha   = sprite.gameObject.AddComponent<TweenAlpha>();
        alpha.enabled = true;
        alpha.delay   = 0.26f;
        alpha.duration  = _TweenAnimTime;
        alpha.from      = 0.65f;
        alpha.to        = 0f;
        alpha.ignoreTimeScale = false;
        alpha.Reset();
        alpha.Play( true );
        alpha.eventReceiver     = gameObject;
        // The tween calls onAnimEnd by name on this object; both tweens share the same delay and
        // duration, so the scale tween has also finished when the object is destroyed.
        alpha.callWhenFinished  = "onAnimEnd";

        sprite.alpha    = 1f;

        var scale   = gameObject.AddComponent<TweenScale>();
        scale.enabled   = true;

        scale.delay   = 0.26f;
        scale.duration  = _TweenAnimTime;
        scale.from      = Vector3.one;
        scale.to        = Vector3.one * 1.25f;
        scale.ignoreTimeScale = false;
        scale.Reset();
        scale.Play( true );
    }

    // Use this for initialization
    void Start () 
    {}
    
    // Update is called once per frame
    void Update () 
    {}

    void onAnimEnd()
    {
        Destroy( gameObject );
    }
}
