/*
 * Quest start banner: Open instantiates the prefab, adds this component, sets the title label and
 * plays every child Animation.
 */
using UnityEngine;
using System;


public class UIQuestStart : MCView, IDisposable
{
	public System.Action DidEnd;

	private Animation[]		m_Anims	= null;
	
	public static UIQuestStart Open( QuestInfo info )
	{
		GameObject prefab = GameObject.Instantiate( MCSceneAssets.Load( PrefabRoot.QuestLoc + "UIQuestStart" ) ) as GameObject;
		UIQuestStart obj = prefab.AddComponent< UIQuestStart >(); 
		obj.Init( info );
		return obj;
	}

	public void Dispose(){
		DidEnd = null;
		GameObject.Destroy( gameObject );
	}

	private void Init( QuestInfo info ){
		InitInternalLabel( false );
		Labels[ "Label_questname" ].text = info.Title;
		
		m_Anims	= transform.GetComponentsInChildren< Animation >();
		foreach( Animation anim in m_Anims ){
			anim.Play();
		}
	}

	private void Update()
	{
		// Waits until no animation is playing, then calls DidEnd and destroys the object; Dispose
		// clears DidEnd so it cannot fire again.
		foreach( Animation anim in m_Anims ){
			if( anim.isPlaying ){ return; }
		}
		if( DidEnd != null ){ DidEnd(); }
		Dispose();
	}
}
