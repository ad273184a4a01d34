/*
 * Turns its GameObject into a button whose click message goes to Btn_ plus the name given to Init,
 * so Single or Multi forward the click to the scene's single or multi sacrifice handler.
 */
using UnityEngine;

public class ZMEUISacrificeBtn : MonoBehaviour
{
    private SceneZombieMergeEmpower m_Scene = null;


    // Use this for initialization
    public void Init(SceneZombieMergeEmpower scene, string funcName)
    {
        m_Scene = scene;

        UIButtonMessage btn = gameObject.AddComponent<UIButtonMessage>();
        btn.target = gameObject;
        btn.functionName = "Btn_" + funcName;
    }

    public void SetDisp(bool disp)
    {
    }

    void Start() {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void Btn_Single()
    {
        m_Scene.BtnSacrificeSingle_OnClick();
    }

    void Btn_Multi()
    {
        m_Scene.BtnSacrificeMulti_OnClick();
    }
}
