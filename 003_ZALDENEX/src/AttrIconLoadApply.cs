/*
 * Waits frame by frame until the app reports its startup finished, then asks the attribute icon
 * asset to load the ATTR icon into this object's UISprite exactly once.
 */
using UnityEngine;

public class AttrIconLoadApply : MonoBehaviour{
    public int ATTR;

    private enum EState : int
    {
        eApplying
        ,eApplied
    }

    private EState m_State;

	// Use this for initialization
	void Start () {
        m_State     = EState.eApplying;
	}
	
	// Update is called once per frame
	void Update () {

        if ( m_State != EState.eApplying ) { return; }

        if ( ZALDENEXApp.SharedInstance.IsStartEnd == false ) { return; }

        UISprite sp = gameObject.GetComponent<UISprite>();

        ZALDENEXApp.SharedInstance.AttributeIconAsset.LoadAtlas(sp, ATTR);

        m_State = EState.eApplied;
	}
}
