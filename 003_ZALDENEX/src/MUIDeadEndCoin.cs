/*
 * Shows a one-shot coin effect from the Mission_coin prefab. Open instantiates the prefab, adds
 * this component and starts its Animation. Update then polls each frame until the animation stops,
 * raises DidClose and destroys the object.
 */
using UnityEngine;

public class MUIDeadEndCoin : MCView, System.IDisposable
{
    public System.Action DidClose;
    //---------------------------------------------------
    private Animation m_Anim;
    //---------------------------------------------------
    public static MUIDeadEndCoin Open()
    {
        GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("Mission/Mission_coin") ) as GameObject;
        MUIDeadEndCoin eff = obj.AddComponent<MUIDeadEndCoin>();
        eff.Init();
        return eff;
    }
    public void Dispose()
    {
        DidClose = null;
        GameObject.Destroy( gameObject );
    }

    private void Init()
    {
        m_Anim = GetComponent<Animation>();
        m_Anim.Play();
        // Scale and local position are reset right after instantiation.
        transform.localScale    = Vector3.one;
        transform.localPosition = Vector3.zero;
    }
    //---------------------------------------------------
	private void Start ()
    {
	}
	private void Update()
    {
        if ( m_Anim.isPlaying )
        {
            return;
        }
        // DidClose must be raised before Dispose, because Dispose clears the delegate.
        if ( DidClose != null )
        {
            DidClose();
        }
        Dispose();
	}
}
