/*
 * Plays a one-shot renown level-up effect. Open instantiates the prefab, and Init starts every
 * child Animation and reports the fame-level achievement. Update waits until no animation is
 * playing, then raises DidEnd once and destroys the object through Dispose.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

public class UIRenownLvup : MonoBehaviour , IDisposable
{

    public Action DidEnd;
    
    Animation[] m_Anims;

	public static UIRenownLvup Open()
	{
		var obj = UnityEngine.Object.Instantiate (MCSceneAssets.Load ( PrefabRoot.QuestLoc + "UIRenownLvup") ) as GameObject;
		var inst = obj.AddComponent<UIRenownLvup>();
		inst.Init();

		return inst;
	}

	public void Dispose()
	{        
        DidEnd = null;

		UnityEngine.Object.Destroy(gameObject);
	}

	void Init()
	{
		m_Anims = GetComponentsInChildren<Animation>();

		foreach(var anim in m_Anims)
		{
			anim.playAutomatically = false;
			anim.Play();
		}

        //評判ランクアップ報告
        ZALDENEXApp.SharedInstance.LocalData.Achievement.Report_FameLevel_();


    }

	void Start()
	{

	}

    void Update()
    {
		if(IsAnim ())
		    return;

        if(DidEnd != null)
        {
            DidEnd();
        }
        Dispose();

    }

    /// <summary>
    /// OR of all isPlaying flags; with no Animation children it is false, so the effect ends on its
    /// first Update.
    /// </summary>
    bool IsAnim()
    {
        bool result = false;
        foreach(var anim in m_Anims)
        {
                result |= anim.isPlaying;
        }

        return result;
    }
}
