/*
 * Spawns a one-shot flash effect under a given parent, places it there, and destroys it when its
 * child alpha tween finishes.
 */
using UnityEngine;

/// <summary>
/// ドッヂ演出
/// </summary>
public class BFXRushFlash : MonoBehaviour
{
    /// <summary>
    /// 生成
    /// BFXManager等から呼ばれる。
    /// </summary>
    public static void Create(Transform parent, bool isPurge = true)
    {
        GameObject go = GameObject.Instantiate(MCSceneAssets.Load("CardBattle/flush_rush")) as GameObject;
        go.transform.parent = parent;

        BFXRushFlash target = go.AddComponent<BFXRushFlash>();
        // Init runs while the object is still under the parent, so scale and offset are relative
        // to it; with isPurge, the reparent to the grandparent keeps that world placement.
        target.Init( 0 );
        if (isPurge)
        {  //缩放问题
            go.transform.parent = parent.parent;
        }
    }

	private void Init(int emitNum)
	{
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = Vector3.zero;
        this.transform.localPosition += new Vector3(0f, 0f, -5.0f);
        gameObject.AddComponent<UIPanel>();

        var tween = GetComponentInChildren<TweenAlpha>();
        // Needs a TweenAlpha somewhere under the prefab; its finish callback calls onAnimEnd by
        // name on this object.
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "onAnimEnd";
    }

    void onAnimEnd()
    {
        Destroy(gameObject);
    }
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
    void Update () {
	}
}
